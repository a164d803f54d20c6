/*
 * Takes trade-server replies for the commodity exchange and turns them into typed report lists,
 * user notices and events. ParseData is the single entry point. It rebuilds the payload from the
 * raw fields and rejects replies carrying either error marker. It then picks a branch from the
 * header's message control code. Report branches append records to public list fields and raise
 * the matching event once the list holds at least the header's record count, clearing the pending
 * commodity request id at that point. Other branches pass the raw data, or parsed bulk-order and
 * fund-transfer records, to other handlers or to message boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
   public partial class MXTExchange : TradeExchange
    {
        public List<FundTransferResponse> FundTransferList = new List<FundTransferResponse>();
        /// <summary>
        /// Subscribers receive the parsed bulk-order entries, with the header's message response
        /// tracker passed as requestID.
        /// </summary>
        public delegate void OnBulkOrderResponseHanlder(List<BulkOrderResponse> orderReponse, string requestID);
        
        public delegate void OnLimitStatmentReportHandler(List<LimitStatementResponse> e);

        public delegate void OnOrderDetailHandler(List<OrderHistoryResponse> e);

        public delegate void OnOrderReportDataHandler(List<OrderReportResponse> e);

        public delegate void OnTradeReportHandler(List<TradeReportResponse> e);

        public delegate void OnTurnOverReportHandler(List<TOReportResponse> e);

        public delegate void OnULWiseMarginReportHandler(List<ULWiseMarginReport> e);
  
        /// <summary>
        /// ParseData only appends to these report lists, so records from successive reply messages
        /// of one report build up in the same list until the expected count is reached.
        /// </summary>
        public List<LimitStatementResponse> LimitStatReportList = new List<LimitStatementResponse>();
        public List<OrderHistoryResponse> OrderhistoryReportList = new List<OrderHistoryResponse>();
        public List<OrderReportResponse> OrderReportList = new List<OrderReportResponse>();
        public List<OrderResponse> OrderList = new List<OrderResponse>();
        public List<TOReportResponse> TOReportList = new List<TOReportResponse>();
        public List<TradeReportResponse> TradeReportList = new List<TradeReportResponse>();
        public List<ULWiseMarginReport> ULWiseMarginReportList = new List<ULWiseMarginReport>();
        /// <summary>
        /// Each report event receives the whole accumulated list, not just the records from the
        /// latest message.
        /// </summary>
        public event OnOrderReportDataHandler OnOrderReport;

        public event OnOrderDetailHandler OnOrderDetail;

        public event OnTradeReportHandler OnTradeReport;

        public event OnTurnOverReportHandler OnTurnOver;

        public event OnLimitStatmentReportHandler OnLimitStatement;

        public event OnULWiseMarginReportHandler OnULWiseMarginReport;
        public event OnBulkOrderResponseHanlder OnBulkOrderReponse;

        /// <summary>
        /// Raises OnULWiseMarginReport only when a handler is attached, so an empty invocation list
        /// does not cause a null invocation.
        /// </summary>
        private void OnULWiseMarginReportFired(List<ULWiseMarginReport> e)
        {
            if (OnULWiseMarginReport != null)
            {
                OnULWiseMarginReport(e);
            }
        }
        /// <summary>
        /// Forwards the bulk-order entries and request id to OnBulkOrderReponse subscribers and
        /// does nothing when there are none.
        /// </summary>
        private void OnBulkOrderStatusFired(List<BulkOrderResponse> orderReponse, string requestID)
        {
            if (OnBulkOrderReponse != null)
            {
                OnBulkOrderReponse(orderReponse, requestID);
            }
        }
        /// <summary>
        /// Exceptions that escape the inner handlers, such as a bad record count, an unknown
        /// control code or a data array too short for the indexes used, are caught by the outer
        /// handler and logged rather than rethrown.
        /// </summary>
        public override void ParseData(OrderReportHeader header, string[] data)
        {
            try
            {
                // The expected number of records for the whole report. Branches compare their
                // accumulated list against it before raising an event. Example: with a count of 5,
                // a first message of 3 records fires nothing, and a second message of 2 brings the
                // list to 5 and fires the event.
                int resultCount = Convert.ToInt32(header.GetRecordCount());

                // Fields from index 9 onward are joined back with the field delimiter so the
                // payload can be re-split on the record delimiter. For example, 12 fields give a
                // string built from data[9], data[10] and data[11], and exactly 9 fields give an
                // empty string. Fewer than 9 make the count negative and throw, and the outer
                // catch logs it.
                string line = string.Join(Constants.FieldDelimiter, data, 9, data.Length - 9);
                // RemoveEmptyEntries drops the empty records produced by leading, trailing or
                // doubled delimiters.
                string[] lines = line.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                string key = string.Empty;
                // The marker is searched anywhere in the joined payload, and the first marker is
                // checked first, so it is the one shown when both appear.
                if (line.Contains("00-45"))
                {
                    key = "00-45";
                }
                else if (line.Contains("00-34"))
                {
                    key = "00-34";
                }

                // Any payload holding either marker is treated as an error reply. The detected
                // marker is shown, and no report is parsed. The pending request id is
                // cleared so a new commodity request can be sent.
                if (key.Length != 0)
                {
                    MessageBox.Show(key, Constants.MessageBoxTitle);
                    ReportData.LastCommodityRequestID = string.Empty;
                   return;
                }
                // Runs only after the marker check, so error replies never reach any branch. The
                // control code must match an enum member name or numeric value, otherwise
                // Enum.Parse throws and the outer catch logs it.
                Constants.TradeRequestTranCode messageType = (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.GetMessageControlCode());
                switch (messageType)
                {

                    case Constants.TradeRequestTranCode.NormalOrderAdvice:
                        // Reads six fields directly from data, so at least 15 fields are needed.
                        // data[12] is passed before data[11], so the callee's third and fourth
                        // parameters receive those fields in that order.
                        ReCalculateEDisMaxOrderValue(data[9], data[10], data[12], data[11], data[13], data[14]);
                        break;
                    case Constants.TradeRequestTranCode.OrderReportRequest:
                        // Each record is parsed on its own. A constructor exception is logged and
                        // the loop moves on. A record that builds but reports IsParsed false ends
                        // the whole call at once: the pending request id is cleared, no event is
                        // raised, and records already added from this message stay in the list.
                        foreach (string record in lines)
                        {
                            try
                            {
                                if (record == string.Empty)
                                {
                                    continue;
                                }
                               
                                OrderReportResponse parser = new OrderReportResponse(record);
                                if (parser.IsParsed)
                                {
                                    OrderReportList.Add(parser);
                                }
                                else
                                {
                                    ReportData.LastCommodityRequestID = string.Empty;
                                    return;
                                }

                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.LogError("ORDER REPORT :: PARSING ERROR, MESSAGE = " , ex);
                            }
                        }
                        // The check uses >= rather than ==, so a list that already holds more
                        // records than expected still fires. The request id is cleared before the
                        // event, so it is already empty while handlers run.
                        if (OrderReportList.Count >= resultCount)
                        {
                            ReportData.LastCommodityRequestID = string.Empty;
                            OnOrderReportDataFired(OrderReportList);
                        }
                        break;
                    // Follows the order report branch's pattern of accumulating, stopping on an
                    // unparsed record and firing on count, feeding OrderhistoryReportList and
                    // OnOrderDetail.
                    case Constants.TradeRequestTranCode.OrderHistoryRequest:
                        foreach (string record in lines)
                        {
                            try
                            {
                                OrderHistoryResponse parser = new OrderHistoryResponse(record);
                                if (parser.IsParsed)
                                {
                                    OrderhistoryReportList.Add(parser);
                                }
                                else
                                {
                                    ReportData.LastCommodityRequestID = string.Empty;
                                    return;
                                }

                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.LogError("ORDER REPORT :: PARSING ERROR, MESSAGE = " , ex);
                            }
                        }
                        if (OrderhistoryReportList.Count >= resultCount)
                        {
                            ReportData.LastCommodityRequestID = string.Empty;
                            OnOrderDetailFired(OrderhistoryReportList);
                        }
                        break;
                    // Same pattern as the order report branch, feeding TradeReportList and
                    // OnTradeReport.
                    case Constants.TradeRequestTranCode.TradeReportRequest:
                        foreach (string record in lines)
                        {
                            try
                            {
                                TradeReportResponse parser = new TradeReportResponse(record);
                                if (parser.IsParsed)
                                {
                                    TradeReportList.Add(parser);
                                }
                                else
                                {
                                    ReportData.LastCommodityRequestID = string.Empty;
                                    return;
                                }

                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.LogError("ORDER REPORT :: PARSING ERROR, MESSAGE = " , ex);
                            }
                        }
                        if (TradeReportList.Count >= resultCount)
                        {
                            ReportData.LastCommodityRequestID = string.Empty;
                            OnTradeReportFired(TradeReportList);
                        }
                        break;
                    // Same pattern as the order report branch, feeding TOReportList and
                    // OnTurnOver.
                    case Constants.TradeRequestTranCode.TORequest:
                        foreach (string record in lines)
                        {
                            try
                            {
                                TOReportResponse parser = new TOReportResponse(record);
                                if (parser.IsParsed)
                                {
                                    TOReportList.Add(parser);
                                }
                                else
                                {
                                    ReportData.LastCommodityRequestID = string.Empty;
                                    return;
                                }

                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.LogError("ORDER REPORT :: PARSING ERROR, MESSAGE = " , ex);
                            }
                        }
                        if (TOReportList.Count >= resultCount)
                        {
                            ReportData.LastCommodityRequestID = string.Empty;
                            OnTurnOverReportFired(TOReportList);
                        }
                        break;
                    // Same pattern as the order report branch, feeding LimitStatReportList and
                    // OnLimitStatement.
                    case Constants.TradeRequestTranCode.LimitStatmentRequest:
                        foreach (string record in lines)
                        {
                            try
                            {
                                LimitStatementResponse parser = new LimitStatementResponse(record);
                                if (parser.IsParsed)
                                {
                                    LimitStatReportList.Add(parser);
                                }
                                else
                                {
                                    ReportData.LastCommodityRequestID = string.Empty;
                                    return;
                                }

                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.LogError("ORDER REPORT :: PARSING ERROR, MESSAGE = " , ex);
                            }
                        }
                        if (LimitStatReportList.Count >= resultCount)
                        {
                            ReportData.LastCommodityRequestID = string.Empty;
                            OnLimitStatmentReportFired(LimitStatReportList);
                        }
                        break;
                    // Same pattern as the order report branch, feeding ULWiseMarginReportList and
                    // OnULWiseMarginReport.
                    case Constants.TradeRequestTranCode.ULWiseMarginReport:
                       
                        foreach (string record in lines)
                        {
                            try
                            {
                                ULWiseMarginReport parser = new ULWiseMarginReport(record);
                                if (parser.IsParsed)
                                {
                                    ULWiseMarginReportList.Add(parser);
                                }
                                else
                                {
                                    ReportData.LastCommodityRequestID = string.Empty;
                                    return;
                                }

                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.LogError("ORDER REPORT :: PARSING ERROR, MESSAGE = " , ex);
                            }
                        }
                        if (ULWiseMarginReportList.Count >= resultCount)
                        {
                            ReportData.LastCommodityRequestID = string.Empty;
                            OnULWiseMarginReportFired(ULWiseMarginReportList);
                        }
                        break;
                    // These three control codes share one handler that checks each record's parsed
                    // header for its origin.
                    case Constants.TradeRequestTranCode.SessionTerminated:
                    case Constants.TradeRequestTranCode.BOSessionTermAdvice:
                    case Constants.TradeRequestTranCode.RiskMgmtCancelAdvice:
                        foreach (string record in lines)
                        {
                            try
                            {
                                if (record == string.Empty)
                                {
                                    continue;
                                }
                                // Only session-termination records that originate from Pelralix are
                                // acted on. Each matching record passes the full raw data to the
                                // handler, not the record itself, so several matching records
                                // repeat the same notification.
                                if (OrderReportHeader.IsFromPelralix(OrderReportHeader.Parse(record)))
                                {
                                    if (Constants.IsNewOrderControl)
                                    {
                                        OnNSECMDSessionTerminationFromExchange(data);
                                    }
                                    else
                                    {
                                        OnNSECMDSessionTerminationFromExchange(data);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.LogError(" ORDER REPORT :: PARSING ERROR, MESSAGE = ", ex);
                            }
                        }
                         break;
                    case Constants.TradeRequestTranCode.BulkOrderStatusRequest:
                        // The list is built fresh for each message, unlike the report lists, so
                        // the record count must be met within a single message.
                        List<BulkOrderResponse> bulkOrderRespList = new List<BulkOrderResponse>();
                        foreach (string record in lines)
                        {
                            // Only records that hold the start-of-data tag are read. Each one is
                            // split on '^' into individual bulk-order entries, and entries not
                            // from Pelralix are dropped.
                            if (record.Contains(Constants.BulkOrderCode))
                            {
                                // An entry that fails to parse is skipped silently instead of
                                // ending the call as in the report branches.
                                foreach (string innerValue in record.Split('^'))
                                {
                                    BulkOrderResponse response = new BulkOrderResponse(innerValue);
                                    if (response.IsParsed)
                                    {
                                        bulkOrderRespList.Add(response);
                                    }
                                }
                            }
                        }
                        // When the header count is 0, an empty list passes this check. The cash
                        // request id is then cleared and subscribers are notified with no entries,
                        // while the exchange handler below is skipped.
                        if (bulkOrderRespList.Count >= resultCount)
                        {
                            if (OnBulkOrderReponse != null)
                            {
                                // The header's message response tracker serves as the request id
                                // for both notifications.
                                OnBulkOrderStatusFired(bulkOrderRespList, header.GetMessageResponseTracker());
                            }
                            // This branch clears the cash request id, not the commodity request id
                            // cleared by the report branches.
                            ReportData.LastCashRequestID = string.Empty;
                            if (bulkOrderRespList.Count > 0)
                            {

                                if (Constants.IsNewOrderControl)
                                {
                                    OnBulkOrderStatusFromExchange(bulkOrderRespList, header.GetMessageResponseTracker());
                                }
                                else
                                {
                                    OnBulkOrderStatusFromExchange(bulkOrderRespList, header.GetMessageResponseTracker());
                                }
                            }
                        }
                        break;
                    case Constants.TradeRequestTranCode.FO_ContractDetails:
                        // The raw field array, including the first nine fields, is passed on
                        // together with this exchange instance.
                        OnFOContractReceived(this, data);
                        break;
                    case Constants.TradeRequestTranCode.FundTransferReport:
                        // The try wraps the whole loop, so an exception from one record stops the
                        // remaining records, and only the exception message is logged. Records
                        // that fail to parse are skipped, and each parsed record shows its own
                        // message box.
                        try
                        {
                            foreach (string record in lines)
                            {
                                if (record == string.Empty)
                                {
                                    continue;
                                }
                                FundTransferResponse parser = new FundTransferResponse(record);
                                if (parser.IsParsed)
                                {
                                    FundTransferRecieveFromExchange(parser);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                            GeneralEvents.Reference.LogError(ex.Message);

                        }
                        break;
                    // Control codes with no branch are ignored without logging.
                    default:
                        break;
                }
               
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }
        /// <summary>
        /// Each of these raise helpers invokes its event only when a handler is attached, and it
        /// passes the accumulated list itself.
        /// </summary>
        private void OnOrderReportDataFired(List<OrderReportResponse> e)
        {
            if (OnOrderReport != null)
            {
                OnOrderReport(e);
            }
        }
        private void OnTurnOverReportFired(List<TOReportResponse> e)
        {
            if (OnTurnOver != null)
            {
                OnTurnOver(e);
            }
        }
        private void OnTradeReportFired(List<TradeReportResponse> e)
        {
            if (OnTradeReport != null)
            {
                OnTradeReport(e);
            }
        }
        private void OnLimitStatmentReportFired(List<LimitStatementResponse> e)
        {
            if (OnLimitStatement != null)
            {
                OnLimitStatement(e);
            }
        }
        private void OnOrderDetailFired(List<OrderHistoryResponse> e)
        {
            if (OnOrderDetail != null)
            {
                OnOrderDetail(e);
            }
        }
        /// <summary>
        /// Shows a modal notice for one fund-transfer record, and the thread running ParseData
        /// waits until the user closes it.
        /// </summary>
        private void FundTransferRecieveFromExchange(FundTransferResponse fundTransferResp)
        {
            try
            {
                decimal amount;
                // A case-insensitive match on "U" picks the text that names ToAccountCode. Any
                // other transaction type, including null, takes the credit text instead.
                if (string.Compare(fundTransferResp.TransactionType, "U", true) == 0)
                {
                    // The amount is divided by 100 before display, so a stored amount of 12345 is
                    // shown as 123.45. A non-numeric amount throws and is logged by the catch
                    // below.
                    amount = Convert.ToDecimal(fundTransferResp.Amount) / 100;
                    string resp = "Fund transfer has been successfully transferred to " + fundTransferResp.ToAccountCode + " from your account.Amount = " + amount.ToString();
                    MessageBox.Show(resp, Constants.FundTransferTitle);
                }
                else
                {
                    amount = Convert.ToDecimal(fundTransferResp.Amount) / 100;
                    // This branch puts TransactionType itself into the text and uses the general
                    // message box title rather than the fund-transfer title.
                    string resp = "Fund transfer has been successfully credited from " + fundTransferResp.TransactionType + " from your account.Amount = " + amount.ToString();
                    MessageBox.Show(resp, Constants.MessageBoxTitle);
                }
            }

            catch (Exception ex)
            {
                // The full exception text is logged here and not rethrown, so a failure for one
                // record does not stop the record loop in ParseData.
                GeneralEvents.Reference.LogError("Error while recieving fund transfer response msg:" + ex.ToString());
            }
        }
    }
}
