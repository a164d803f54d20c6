using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Utilities;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Parses order replies from the trade server and raises OnBulkOrderReponse with the parsed
    /// orders and the reply code.
    /// </summary>
    public partial class BCTExchange : TradeExchange
    {
        public delegate void OnBulkOrderResponseHanlder(List<OrderResponse> orderReponse, string requestID);
        public event OnBulkOrderResponseHanlder OnBulkOrderReponse;
        public delegate void OnSendMsgHandler(string e);
        public event OnSendMsgHandler OnSendMsg;
        public override void ParseData(OrderReportHeader header, string[] data)
        {
            try
            {
                // A reply with no records is ignored before any split, so listeners hear nothing
                // for it.
                if (header.Records == 0 || header.TotalRecords == 0) return;
                var noofRecord = (int)header.Records;
                var totalRecords = (int)header.TotalRecords;
                // The first nine fields are header fields; the rest are re-joined with '|' and
                // split into records. data must hold at least nine items or Join throws.
                var records = string.Join("|", data, 9, data.Length - 9).Split(Constants.RecordDelimiter,StringSplitOptions.RemoveEmptyEntries);
                List<OrderResponse> tempOrderResponse;
                switch ((Constants.TradeRequestTranCode)Enum.ToObject(typeof(Constants.TradeRequestTranCode), header.TranCode))
                {
                    case Constants.TradeRequestTranCode.Buy:
                    case Constants.TradeRequestTranCode.Sell:
                    case Constants.TradeRequestTranCode.ModifiedOrder:
                    case Constants.TradeRequestTranCode.StopLoss:
                    case Constants.TradeRequestTranCode.StopLossModified:
                    case Constants.TradeRequestTranCode.CancelOrder:
                        foreach (var record in records)
                        {
                            try
                            {
                                // Unreachable since RemoveEmptyEntries drops empty records, but
                                // harmless.
                                if (record == string.Empty) continue;

                                var orderResponse = record.ToOrderResponse();//Parsing response of buy, sell, amend, cancel order
                                if(orderResponse!=null)
                                {
                                    if (Constants.IsNewOrderControl)
                                    {
                                        OSFunctions.UpdateDateInprogress(ADUExchange.OrderSegInfo, data);
                                        if (Constants.CurrentUserType == Constants.UserType.Client)
                                        {
                                            if (MarketData.MarketStatus[Constants.ExCode.NSE_C] == Constants.Status.OffLine)
                                            {
                                                TradeLimit.ReadROFRStock(ReportsName.OrderBatchReport,new string[] {ReportData.LoginId });
                                            }
                                        }
                                    }
                                    else
                                        OSFunctions.IncreaseReportMessageInprogress(data);
                                    //Update currect order status/message
                                    if (OnBulkOrderReponse != null)
                                    {
                                        // Listeners only hear about replies whose code marks a
                                        // real success or failure of the trade request.
                                        if (Common.isValidOrderResponseCode(header.ReplyCode))////Fetch only those success/failures response got from trade-request response
                                        {////Convert orderresponse into equivalent record
                                            List<OrderResponse> orderReponArray = new List<OrderResponse>();
                                            orderReponArray.Add(orderResponse);
                                            // Each single-order record is raised as its own
                                            // one-item list so listeners share one handler with
                                            // bulk orders.
                                            OnBulkOrderReponse(orderReponArray,header.ReplyCode);//Create event based for Order status/ Message Update 
                                        }
                                    }
                                }
                            }
                            catch (Exception exp)
                            {
                                AppLogger.Instance.LogException("Exception : ", exp);
                            }
                        }                        
                        break;
                    //For Bulk order
                    case Constants.TradeRequestTranCode.BulkOrder:
                        tempOrderResponse  = new List<OrderResponse>();
                        foreach (var record in records)
                        {
                            // Only records containing '|' hold order fields; each holds several
                            // orders separated by '^'.
                            if (record.Contains("|"))
                            {
                                var orderRecords = record.Split('^');
                                foreach (var orderRecord in orderRecords)
                                {
                                    OrderResponse response=orderRecord.ToOrderResponse();
                                    if (response!=null)
                                        tempOrderResponse.Add(response);
                                }
                            }
                        }
                        ///update when all records founds successfully updated
                        if (tempOrderResponse.Count>= noofRecord)
                        {
                            if (OnBulkOrderReponse!=null)
                                OnBulkOrderReponse(tempOrderResponse, header.ReplyCode);
                            // Clearing the pending cash request id marks the bulk request as
                            // answered.
                            Pelralix.TradeTiger.Global.ReportData.LastCashRequestID = "";
                            if (tempOrderResponse.Count > 0)
                            {
                                if (Constants.IsNewOrderControl)
                                {
                                    OSFunctions.UpdateBatchReportRecordInprogress(tempOrderResponse, header.ReplyCode);
                                }
                                else
                                {
                                    OSFunctions.IncreaseBatchReportRecordInprogress(tempOrderResponse, header.ReplyCode);
                                }
                            }
                            // Last cannot throw here: Records is at least 1 by the guard at the
                            // top, so the count is at least 1.
                            OrderResponse lastrecord = tempOrderResponse.Last();
                        }
                        break;
                    case Constants.TradeRequestTranCode.NotificationMsg:
                    case Constants.TradeRequestTranCode.SmartOrderNotification:
                        TTMessageHandlerCallBackOnMessage(data);
                        break;
                    // Explicitly consumed with no action, like any trans code not listed.
                    case Constants.TradeRequestTranCode.SmartOrderListStop:
                        break;
                }
            }
            catch (Exception e)
            {
                AppLogger.Instance.LogException(e);
            }
        } //Parse order response Receive from TradeServer
    }
}
