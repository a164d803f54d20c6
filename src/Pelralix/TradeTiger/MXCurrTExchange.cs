namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.TraderLibrary;
    using System;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Parses order-server replies for the currency segment and routes each one by the header's
    /// request code.
    /// </summary>
    public partial class MXCurrTExchange : TradeExchange
    {
        public List<Pelralix.TradeTiger.TS.Commodity.OrderResponse> OrderResponseList = new List<Pelralix.TradeTiger.TS.Commodity.OrderResponse>();

        public event OnBulkOrderResponseHanlder OnBulkOrderReponse;

        public event OnSendMsgHandler OnSendMsg;

        public override void ParseData(Pelralix.TradeTiger.Global.OrderReportHeader header, string[] data)
        {
            try
            {
                // Replies with a zero record length or count are ignored here, and no message is
                // sent.
                if (((header.ConvertToInt(header.RecordLength) != 0) && (header.ConvertToInt(header.RecordCount) != 0)) )
                {
                    int iRecordLength = header.ConvertToInt(header.RecordLength);
                    int iRecordCount = header.ConvertToInt(header.RecordCount);
                    if (iRecordLength == 0 || iRecordCount == 0)
                    {
                        if (OnSendMsg != null)
                            OnSendMsg("No Record Found!");
                        return;
                    }
                    // The first nine fields belong to the header. The remaining fields are
                    // rejoined and split on the record delimiter, and empty pieces are dropped.
                    string[] records = string.Join(string.Empty, data, 9, data.Length - 9).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                    // An unknown request code makes Enum.Parse throw. The outer catch logs it and
                    // nothing is dispatched.
                    switch ((Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.RequestCode))
                    {
                        case Constants.TradeRequestTranCode.AddOrder:
                        case Constants.TradeRequestTranCode.OrderModify:
                        case Constants.TradeRequestTranCode.OrderCancel:
                            foreach (string rec in records)
                            {
                                // Each record has its own try, so one failing record is logged
                                // without stopping the others.
                                try
                                {
                                    if (string.Empty.Equals(rec))
                                        continue;
                                    if (new TS.Commodity.OrderResponse(rec).IsParsed)
                                    {
                                        // The flag picks which order screen handles the
                                        // confirmation.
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
                                catch (Exception ee)
                                {
                                    GeneralEvents.Reference.LogError(Properties.Resources.Error_closeTrade, ee);
                                }
                            }
                            break;
                        case Constants.TradeRequestTranCode.BulkOrder:
                            {
                                List<TS.Commodity.BulkOrderResponse> lstBulkOrderResponses = new List<TS.Commodity.BulkOrderResponse>();
                                foreach (string strRecord in records)
                                {
                                    // Only records starting with "M1" carry bulk results. Each one
                                    // holds several orders separated by '^'.
                                    if (strRecord.StartsWith("M1"))
                                    {
                                        foreach (string singleOrder in strRecord.Split('^'))
                                        {
                                            TS.Commodity.BulkOrderResponse bRes = ValidateBulkTradeRe(singleOrder);
                                            // Orders that fail validation come back null and are
                                            // left out.
                                            if (bRes != null)
                                                lstBulkOrderResponses.Add(bRes);
                                        }
                                    }
                                }
                                // Dispatch happens only once the valid responses reach the
                                // header's record length. For example, with length 3 and two valid
                                // orders, nothing is raised and LastCashRequestID is left as it
                                // is.
                                if (lstBulkOrderResponses.Count >= iRecordLength)
                                {
                                    if (OnBulkOrderReponse != null)
                                        OnBulkOrderReponse(lstBulkOrderResponses, header.ReplyText);
                                    // This is cleared after subscribers have seen the batch, and
                                    // only when the batch was accepted.
                                    ReportData.LastCashRequestID = string.Empty;
                                    if (lstBulkOrderResponses.Count > 0)
                                    {
                                        if (Constants.IsNewOrderControl)
                                        {
                                            UpdateBulkOrderResponse(lstBulkOrderResponses, header.ReplyText);
                                        }
                                        else
                                        {
                                            UpdateBulkOrderResponse(lstBulkOrderResponses, header.ReplyText);
                                        }
                                    }

                                }
                                break;
                            }
                        case Constants.TradeRequestTranCode.UserLogOff:
                            ParseUserOff(data);
                            break;
                        case Constants.TradeRequestTranCode.CreateToken:
                            // Token reply values sit at fixed positions 9 to 14 and are passed in
                            // the order 9, 10, 12, 11, 13, 14. A shorter reply throws, and the
                            // outer catch logs it.
                            ProcessCachRRes(TradeTigerClient.Reference.TradingServerExchanges, data[9], data[10], data[12], data[11], data[13], data[14]);
                            break;
                        // This code is accepted but needs no handling.
                        case Constants.TradeRequestTranCode.UserAddChannel:
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                GeneralEvents.Reference.LogError(e);
            }
        }

        public delegate void OnBulkOrderResponseHanlder(List<Pelralix.TradeTiger.TS.Commodity.BulkOrderResponse> orderReponse, string requestID);

        public delegate void OnSendMsgHandler(string e);
    }
}
