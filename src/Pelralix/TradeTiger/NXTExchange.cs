/*
 * Dispatches server replies to the NXT exchange by the transaction code in their header. Order
 * create, modify and cancel replies go to ProcessOrderResponse. Bulk order replies are parsed into
 * BulkOrderResponse objects and handed to OnBulkOrderReponse subscribers and to
 * ProcessBulkOrderResponse. Information broadcasts go to the broadcast, message board and bulk
 * order handlers, and a login reply goes to SsoLoginSuccessfulData. ParseData is the single entry
 * point: the data elements after the ninth are rejoined and split into records before the switch,
 * and every exception is logged rather than thrown.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Commodity;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger
{
    public partial class NXTExchange : TradeExchange
    {
        /// <summary>
        /// These report lists, one per reply type, are each created empty with the exchange;
        /// ParseData does not touch them.
        /// </summary>
        public List<FundTransferResponse> FundTransferList = new List<FundTransferResponse>();

        public List<LimitStatementResponse> LimitStatReportList = new List<LimitStatementResponse>();

        public List<OrderHistoryResponse> OrderhistoryReportList = new List<OrderHistoryResponse>();

        public List<OrderReportResponse> OrderReportList = new List<OrderReportResponse>();

        public List<OrderResponse> OrderList = new List<OrderResponse>();

        public List<TOReportResponse> TOReportList = new List<TOReportResponse>();

        public List<TradeReportResponse> TradeReportList = new List<TradeReportResponse>();

        public List<ULWiseMarginReport> ULWiseMarginReportList = new List<ULWiseMarginReport>();

        /// <summary>
        /// Raised once per accepted bulk reply, with every parsed order and the header's sequence
        /// number as the request ID.
        /// </summary>
        public event OnBulkOrderResponseHanlder OnBulkOrderReponse;

        public override void ParseData(OrderReportHeader header, string[] data)
        {
            try
            {
                int token = Convert.ToInt32(header.Token);
                int messageSize = Convert.ToInt32(header.MsgSize);
                // Token also serves as the expected bulk order count further down; a header with a
                // zero or negative token or size is dropped before any parsing.
                if (token <= 0 || messageSize <= 0)
                {
                    return;
                }
                // Elements from index 9 onward are the payload: they are rejoined with '|' and
                // re-split on the record delimiter, dropping empty records. With fewer than nine
                // elements string.Join throws, and the outer catch logs it.
                string[] records = string.Join("|", data, 9, data.Length - 9).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                // A code outside the handled cases matches no case, so the reply is ignored.
                Constants.TradeRequestTranCode tradeRequestTranCode = (Constants.TradeRequestTranCode)Convert.ToInt32(header.TranCode);
                switch (tradeRequestTranCode)
                {
                case Constants.TradeRequestTranCode.CreateOrder:
                case Constants.TradeRequestTranCode.ModifyOrder:
                case Constants.TradeRequestTranCode.CancelOrder:
                    {
                        foreach (string record in records)
                        {
                            // Each record has its own try, so a record whose header fails to parse
                            // is logged and the remaining records are still checked.
                            try
                            {
                                if (string.Compare(record, string.Empty) != 0)
                                {
                                    // Only records whose own header passes IsFromPelralix lead to
                                    // processing, and ProcessOrderResponse is handed the full data
                                    // array once for each such record.
                                    if (OrderReportHeader.IsFromPelralix(OrderReportHeader.Parse(record)))
                                    {
                                        if (Constants.IsNewOrderControl)
                                        {
                                            ProcessOrderResponse(data);
                                        }
                                        else
                                        {
                                            ProcessOrderResponse(data);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ExceptionUtility.WriteLog(ex);
                            }
                        }
                        break;
                    }
                case Constants.TradeRequestTranCode.BulkOrderResponse:
                    {
                        List<BulkOrderResponse> list = new List<BulkOrderResponse>();
                        foreach (string record in records)
                        {
                            // Only records containing the cap separator are used; each is split on
                            // '^' and every part is parsed into one BulkOrderResponse.
                            if (record.Contains(FeedStructures.Constants.CapSeperator))
                            {
                                string[] orderParts = record.Split(new char[]
                                {
                                    '^'
                                });
                                foreach (string orderPart in orderParts)
                                {
                                    BulkOrderResponse bulkOrderResponse = new BulkOrderResponse(orderPart);
                                    if (bulkOrderResponse != null)
                                    {
                                        list.Add(bulkOrderResponse);
                                    }
                                }
                            }
                        }
                        // The batch is acted on only once at least token orders were parsed: with
                        // token 3 and two parsed parts, nothing is raised or processed and the
                        // list is dropped.
                        if (list.Count >= token)
                        {
                            if (this.OnBulkOrderReponse != null)
                            {
                                this.RaiseBulkOrderResponse(list, header.SequenceNumber);
                            }
                            // The last cash request ID is cleared after subscribers are notified
                            // and before the batch is processed.
                            ReportData.LastCashRequestID = string.Empty;
                            if (list.Count > 0)
                            {
                                if (Constants.IsNewOrderControl)
                                {
                                    ProcessBulkOrderResponse(list, header.SequenceNumber);
                                }
                                else
                                {
                                    ProcessBulkOrderResponse(list, header.SequenceNumber);
                                }
                            }
                        }
                        break;
                    }
                case Constants.TradeRequestTranCode.InformationBroadcast:
                    ProcessInformationBroadcast(data);
                    // The message board and the bulk order control are each updated only if they
                    // exist, after ProcessInformationBroadcast has run.
                    if (MainWindow.Reference.MessageBoard != null)
                    {
                        ProcessTraderInformationResponse(MainWindow.Reference.MessageBoard, data);
                    }
                    if (TradeTigerClient.Reference.BulkOrderControl != null)
                    {
                        ProcessBulkOrderInformation(TradeTigerClient.Reference.BulkOrderControl, data);
                    }
                    break;
                case Constants.TradeRequestTranCode.Login:
                    // Login fields sit at indices 9 to 14 and are passed in the order 9, 10, 12,
                    // 11, 13, 14; a reply with fewer than 15 elements throws into the outer catch.
                    SsoLoginSuccessfulData(data[9], data[10], data[12], data[11], data[13], data[14]);
                    break;
                }
            }
            catch (Exception ex2)
            {
                ExceptionUtility.WriteLog(ex2);
            }
        }

        private void RaiseBulkOrderResponse(List<BulkOrderResponse> orderResponses, string requestID)
        {
            // ParseData makes the same subscriber check before calling this.
            if (this.OnBulkOrderReponse != null)
            {
                this.OnBulkOrderReponse(orderResponses, requestID);
            }
        }

        public delegate void OnBulkOrderResponseHanlder(List<BulkOrderResponse> orderReponse, string requestID);
    }
}
