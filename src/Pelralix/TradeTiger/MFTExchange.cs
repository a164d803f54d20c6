/*
 * Parses mutual-fund report responses for a trade exchange. ParseData checks the header's counts
 * and drops the leading fields of the split message. It cuts the rest into records and, by
 * transaction code, builds typed response objects into per-report lists. When a list's running
 * size reaches the header's cart count, that report's event is raised with the list and the shared
 * ReportData.LastMFRequestID is cleared. Most report branches also skip a packet whose client ID
 * equals that value, and lists are appended across calls so a report can arrive over several
 * packets. Login, OTP and common-response codes are instead handed whole to the general trade
 * exchange's queue.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class MFTExchange : Pelralix.TradeTiger.TraderLibrary.TradeExchange
    {
        /// <summary>
        /// There is one event per report kind, and ParseData raises each with its accumulated list.
        /// OnCustomerProfileResponce and OnRepCustomerProfileResponce share one list, as do
        /// OnPositionReportResponse and OnRepPositionReportResponce, but each event fires from a
        /// different transaction code.
        /// </summary>
        public event OnOrderReportResponceHandler OnOrderReportResponce;
        public event OnPortfolioResponceHandler OnPortfolioResponce;
        public event OnSIPOrderhistortReportResponceHandler OnSIPOrderhistortReportResponce;
        public event OnRepPositionReportResponceHandler OnRepPositionReportResponce;
        public event OnSIPOrderReportResponceHandler OnSIPOrderReportResponce;
        public event OnRepCustomerProfileResponceHandler OnRepCustomerProfileResponce;
        public event OnCashStatementResponceHandler OnCashStatementResponce;
        public event OnNamineeDetailsResponceHandler OnNamineeDetailsResponce;
        public event OnRepNamineeDetailsResponceHandler OnRepNamineeDetailsResponce;
        public event OnCustomerProfileResponceHandler OnCustomerProfileResponce;
        public event OnPositionReportResponseHandler OnPositionReportResponse;
        /// <summary>
        /// These are per-report accumulators that ParseData only appends to, so records from
        /// successive packets of the same report build up. Subscribers receive the list object
        /// itself rather than a copy.
        /// </summary>
        public List<OrderReportResponce> OrderReportList = new List<OrderReportResponce>();
        public List<PortfolioResponce> PortfolioReportList = new List<PortfolioResponce>();
        public List<SIPOrderReportResponce> SIPOrderReportList = new List<SIPOrderReportResponce>();
        public List<SIPOrderHistoryResponce> SIPOrderHistoryReportList = new List<SIPOrderHistoryResponce>();
        public List<PositionReportResponse> RepPositionReportList = new List<PositionReportResponse>();
        public List<CustomerProfileResponce> RepCustomerProfileReportList = new List<CustomerProfileResponce>();
        public List<CashStatementResponce> CashStatmentList = new List<CashStatementResponce>();
        public List<NamineeDetailsResponce> NamineeDetialsList = new List<NamineeDetailsResponce>();
        /// <summary>
        /// Holds nominee records for the branch taken when Constants.IsMFReportFocus is false and
        /// is passed to OnNamineeDetailsResponce; the public NamineeDetialsList serves the other
        /// branch.
        /// </summary>
        private List<NamineeDetailsResponce> _reportNamineeDetailsResponceList = new List<NamineeDetailsResponce>();
        public List<CustomerProfileResponce> CustomerProfileResponceList = new List<CustomerProfileResponce>();
        public List<PositionReportResponse> PositionReportResponseList = new List<PositionReportResponse>();
        /// <summary>
        /// Each handler takes the list type stored for its report, so a subscriber gets the whole
        /// set gathered so far rather than a single record.
        /// </summary>
        public delegate void OnOrderReportResponceHandler(List<OrderReportResponce> e);
        public delegate void OnPortfolioResponceHandler(List<PortfolioResponce> e);
        public delegate void OnSIPOrderhistortReportResponceHandler(List<SIPOrderHistoryResponce> e);
        public delegate void OnRepPositionReportResponceHandler(List<PositionReportResponse> e);
        public delegate void OnSIPOrderReportResponceHandler(List<SIPOrderReportResponce> e);
        public delegate void OnRepCustomerProfileResponceHandler(List<CustomerProfileResponce> e);
        public delegate void OnCashStatementResponceHandler(List<CashStatementResponce> e);
        public delegate void OnNamineeDetailsResponceHandler(List<NamineeDetailsResponce> e);
        public delegate void OnCustomerProfileResponceHandler(List<CustomerProfileResponce> e);
        public delegate void OnPositionReportResponseHandler(List<PositionReportResponse> e);
        public delegate void OnRepNamineeDetailsResponceHandler(List<NamineeDetailsResponce> e);

        /// <summary>
        /// Handles one incoming packet: the header supplies the transaction code, client ID and
        /// counts, and data is the message already split into fields. Exceptions raised inside a
        /// record loop are logged per record and the loop continues; any other exception reaches
        /// the outer catch and is only logged.
        /// </summary>
        public override void ParseData(OrderReportHeader header, string[] data)
        {

            try
            {
                // ResponseCartCount is the total the report list must reach before its event
                // fires; NoOfRecords is only used in the emptiness check below.
                var responseCartCount = Convert.ToInt32(header.ResponseCartCount);
                var noOfRecords = Convert.ToInt32(header.NoOfRecords);
                // Both counts must be nonzero to continue; for example NoOfRecords of 0 shows the
                // message, clears LastMFRequestID and returns. This runs before the switch, so it
                // also applies to the codes that are only forwarded to GenTradeExchange.
                if (responseCartCount != 0 && noOfRecords != 0) { }
                else
                {
                    CustomMessageBox.CustomMessageBox.Show("Order report not avaialabe.");
                    // Clearing the shared LastMFRequestID here and on every other early exit
                    // resets the value the report branches compare incoming client IDs against.
                    ReportData.LastMFRequestID = string.Empty;
                    return;
                }

                // Fields 0 to 8 are dropped and the rest are rejoined with the field separator, so
                // the body can be split on the record delimiter instead. With ten fields only
                // data[9] remains; with fewer than nine the count is negative and Join throws into
                // the outer catch.
                var dataStr = string.Join(Constants.FieldSeparator, data, 9,
                    data.Length - 9);

                // The body can arrive as this text in place of records, and it is handled the same
                // way as zero counts.
                if (dataStr.Equals("Order report not avaialabe."))
                {
                    CustomMessageBox.CustomMessageBox.Show("Order report not avaialabe.");
                    ReportData.LastMFRequestID = string.Empty;
                    return;
                }

                // CLIENT_NOT_FOUND is treated as an empty report only when Constants.IsFrmCustDnt
                // is false; otherwise it is split and passed to the record constructors like any
                // other body.
                if (!Constants.IsFrmCustDnt)
                {
                    if (dataStr.Equals("CLIENT_NOT_FOUND"))
                    {
                        CustomMessageBox.CustomMessageBox.Show("Order report not avaialabe.");
                        ReportData.LastMFRequestID = string.Empty;
                        return;
                    }
                }

                // RemoveEmptyEntries drops the empty piece a trailing or doubled delimiter would
                // produce, so no record constructor is called on an empty string.
                var records = dataStr.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);


                // A TranCode that Enum.Parse cannot read throws into the outer catch; a readable
                // code with no case below matches nothing, and the packet is ignored.
                switch ((Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.TranCode))
                {
                    case Constants.TradeRequestTranCode.TranCodeGetOrderReport:

                        // A packet whose client ID equals the stored LastMFRequestID is skipped
                        // without touching the list or the stored value. The same guard opens the
                        // order, SIP order, holding, position, cash, customer profile and order
                        // history branches and the unfocused nominee branch.
                        if (header.ClientID == ReportData.LastMFRequestID) return;

                        foreach (var record in records)
                        {
                            try
                            {
                                // Each record is parsed on its own, and a record that throws is
                                // logged and skipped. A record that parses but reports no order
                                // ends the whole call: LastMFRequestID is cleared, the remaining
                                // records and the completion check are skipped, and records
                                // already added stay in the list.
                                var orderQueryResponse = new OrderReportResponce(record);
                                if (orderQueryResponse.IsOrderAvailable)
                                    OrderReportList.Add(orderQueryResponse);
                                else
                                {
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error(ex);
                            }
                        }


                        // Compares the list's running total, not this packet's record count,
                        // against the cart count. Example: with a cart count of 25 and packets of
                        // 10, 10 and 5 records, the event fires only after the third and passes
                        // all 25. A further packet for this code adds to the same list and, still
                        // at or above 25, raises the event again.
                        if (OrderReportList.Count >= responseCartCount)
                        {
                            // The null check avoids invoking an event with no subscribers;
                            // LastMFRequestID is cleared whether or not anyone is listening.
                            if (OnOrderReportResponce != null)
                                OnOrderReportResponce(OrderReportList);
                            ReportData.LastMFRequestID = string.Empty;
                        }
                        break;

                    // The SIP order report follows the order report's flow, gated on
                    // IsOrderAvailable, and completes through OnSIPOrderReportResponce with
                    // SIPOrderReportList.
                    case Constants.TradeRequestTranCode.TranCodeGetSIPOrderReport:
                        if (header.ClientID == ReportData.LastMFRequestID) return;

                        foreach (var record in records)
                        {
                            try
                            {
                                var sipOrderReportResponce = new SIPOrderReportResponce(record);
                                if (sipOrderReportResponce.IsOrderAvailable)
                                    SIPOrderReportList.Add(sipOrderReportResponce);
                                else
                                {
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error(ex);
                            }
                        }

                        if (SIPOrderReportList.Count >= responseCartCount)
                        {
                            if (OnSIPOrderReportResponce != null)
                                OnSIPOrderReportResponce(SIPOrderReportList);
                            ReportData.LastMFRequestID = string.Empty;
                        }
                        break;


                    // The holding list becomes PortfolioResponce objects gated on
                    // IsPortfolioAvailable and completes through OnPortfolioResponce.
                    case Constants.TradeRequestTranCode.TranCodeGetHoldingList:
                        if (header.ClientID == ReportData.LastMFRequestID) return;

                        foreach (var record in records)
                        {
                            try
                            {
                                var portfolioResponce = new PortfolioResponce(record);
                                if (portfolioResponce.IsPortfolioAvailable)
                                    PortfolioReportList.Add(portfolioResponce);
                                else
                                {
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error(ex);
                            }
                        }

                        if (PortfolioReportList.Count >= responseCartCount)
                        {
                            if (OnPortfolioResponce != null)
                                OnPortfolioResponce(PortfolioReportList);
                            ReportData.LastMFRequestID = string.Empty;
                        }
                        break;

                    // Fills PositionReportResponseList and raises OnRepPositionReportResponce. The
                    // position-details code below fills the same list but raises
                    // OnPositionReportResponse, so both codes add to one running count.
                    case Constants.TradeRequestTranCode.TranCodeGetPositionReport:
                        if (header.ClientID == ReportData.LastMFRequestID) return;

                        foreach (var record in records)
                        {
                            try
                            {
                                var positionReportResponse = new PositionReportResponse(record);
                                if (positionReportResponse.IsPositionReportAvailable)
                                    PositionReportResponseList.Add(positionReportResponse);
                                else
                                {
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error(ex);
                            }
                        }

                        if (PositionReportResponseList.Count >= responseCartCount)
                        {
                            if (OnRepPositionReportResponce != null)
                                OnRepPositionReportResponce(PositionReportResponseList);
                            ReportData.LastMFRequestID = string.Empty;
                        }
                        break;

                    // The cash statement is gated on IsCashStatementAvailable and completes
                    // through OnCashStatementResponce with CashStatmentList.
                    case Constants.TradeRequestTranCode.TranCodeGetCashStatement:
                        if (header.ClientID == ReportData.LastMFRequestID) return;

                        foreach (var record in records)
                        {
                            try
                            {
                                var cashStatementResponce = new CashStatementResponce(record);
                                if (cashStatementResponce.IsCashStatementAvailable)
                                    CashStatmentList.Add(cashStatementResponce);
                                else
                                {
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error(ex);
                            }
                        }

                        if (CashStatmentList.Count >= responseCartCount)
                        {
                            if (OnCashStatementResponce != null)
                                OnCashStatementResponce(CashStatmentList);
                            ReportData.LastMFRequestID = string.Empty;
                        }

                        break;

                    // Shares CustomerProfileResponceList with the profile-details code below, so
                    // both codes add to one running count; this branch raises
                    // OnRepCustomerProfileResponce.
                    case Constants.TradeRequestTranCode.TranCodeGetCustomerProfile:
                        if (header.ClientID == ReportData.LastMFRequestID) return;

                        foreach (var record in records)
                        {
                            try
                            {
                                var customerProfileResponce = new CustomerProfileResponce(record);
                                if (customerProfileResponce.IsCustomerProfileAvailable)
                                    CustomerProfileResponceList.Add(customerProfileResponce);
                                else
                                {
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error(ex);
                            }
                        }

                        if (CustomerProfileResponceList.Count >= responseCartCount)
                        {
                            if (OnRepCustomerProfileResponce != null)
                                OnRepCustomerProfileResponce(CustomerProfileResponceList);
                            ReportData.LastMFRequestID = string.Empty;
                        }

                        break;

                    // The order history code builds SIPOrderHistoryResponce records gated on
                    // IsOrdersAvailable and raises OnSIPOrderhistortReportResponce.
                    case Constants.TradeRequestTranCode.TranCodeGetOrderHistory:
                        if (header.ClientID == ReportData.LastMFRequestID) return;

                        foreach (var record in records)
                        {
                            try
                            {
                                var getSipOrderHistoryResponce = new SIPOrderHistoryResponce(record);
                                if (getSipOrderHistoryResponce.IsOrdersAvailable)
                                    SIPOrderHistoryReportList.Add(getSipOrderHistoryResponce);
                                else
                                {
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error(ex);
                            }
                        }

                        if (SIPOrderHistoryReportList.Count >= responseCartCount)
                        {
                            if (OnSIPOrderhistortReportResponce != null)
                                OnSIPOrderhistortReportResponce(SIPOrderHistoryReportList);
                            ReportData.LastMFRequestID = string.Empty;
                        }

                        break;

                    // Each available record is handed straight to SendGetNamineeList instead of
                    // being stored, with no client ID guard and no event. An unavailable record
                    // clears LastMFRequestID and stops the loop.
                    case Constants.TradeRequestTranCode.TradeRequestGetOneTimeSessionResponse:
                        foreach (var record in records)
                        {
                            try
                            {
                                var termsnConditionResponce = new TermsnConditionResponce(record);
                                if (termsnConditionResponce.IsTermsnConditionAvailable)
                                    SendGetNamineeList(termsnConditionResponce);
                                else
                                {
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error("ParseData: Error while Parsing : TradeRequestGetOneTimeSessionResponse", ex);
                            }
                        }
                        break;
                    // These four codes are not parsed here: the raw field array, header fields
                    // included, is queued on the general trade exchange unchanged.
                    case Constants.TradeRequestTranCode.TradeRequestSendOTP:
                        TradeTigerClient.Reference.TradingServerExchanges.GenTradeExchange.EnQueue(data);
                        break;

                    case Constants.TradeRequestTranCode.TradeRequestCommonResponse:
                        TradeTigerClient.Reference.TradingServerExchanges.GenTradeExchange.EnQueue(data);
                        break;

                    case Constants.TradeRequestTranCode.TradeRequestLoginMessageResponse:
                        TradeTigerClient.Reference.TradingServerExchanges.GenTradeExchange.EnQueue(data);
                        break;

                    case Constants.TradeRequestTranCode.TradeRequestLoginRequest:
                        TradeTigerClient.Reference.TradingServerExchanges.GenTradeExchange.EnQueue(data);
                        break;

                    // Has no client ID guard and logs an unavailable record at debug level before
                    // returning. Completion raises OnCustomerProfileResponce with the list shared
                    // with the customer profile report.
                    case Constants.TradeRequestTranCode.TranCodeGetCustomerProfileDetails:
                        foreach (var record in records)
                        {
                            try
                            {
                                var customerProfileResponce = new CustomerProfileResponce(record);
                                if (customerProfileResponce.IsCustomerProfileAvailable)
                                    CustomerProfileResponceList.Add(customerProfileResponce);
                                else
                                {
                                    TTLogger.GetLogger().Debug("ParseData: Error while Parsing : TradeRequestGetCustomerProfileResponse");
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Only the exception message is appended here, so the stack trace
                                // is not logged.
                                TTLogger.GetLogger().Error("ParseData: Error while Parsing : TradeRequestGetCustomerProfileResponse" + ex.Message);
                            }
                        }
                        if (CustomerProfileResponceList.Count >= responseCartCount)
                        {
                            if (OnCustomerProfileResponce != null)
                                OnCustomerProfileResponce(CustomerProfileResponceList);
                            ReportData.LastMFRequestID = string.Empty;
                        }
                        break;

                    // Like the profile-details branch, this one has no guard, adds to
                    // PositionReportResponseList and then raises OnPositionReportResponse.
                    case Constants.TradeRequestTranCode.TranCodeGetPositionDetails:
                        foreach (var record in records)
                        {
                            try
                            {
                                var positionReportResponse = new PositionReportResponse(record);
                                if (positionReportResponse.IsPositionReportAvailable)
                                    PositionReportResponseList.Add(positionReportResponse);
                                else
                                {
                                    TTLogger.GetLogger().Debug("ParseData: Error while Parsing : TradeRequestGetPositionReportResponse");
                                    ReportData.LastMFRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                TTLogger.GetLogger().Error("ParseData: Error while Parsing : TradeRequestGetPositionReportResponse" + ex.Message);
                            }
                        }
                        if (PositionReportResponseList.Count >= responseCartCount)
                        {
                            if (OnPositionReportResponse != null)
                                OnPositionReportResponse(PositionReportResponseList);
                            ReportData.LastMFRequestID = string.Empty;
                        }
                        break;

                    case Constants.TradeRequestTranCode.TranCodeGetNamineeList:
                        // Constants.IsMFReportFocus picks the nominee list and event. When false,
                        // the private list is used with the client ID guard and
                        // OnNamineeDetailsResponce; when true, NamineeDetialsList is used without
                        // the guard and with OnRepNamineeDetailsResponce.
                        if (!Constants.IsMFReportFocus)
                        {
                            if (header.ClientID == ReportData.LastMFRequestID) return;

                            foreach (var record in records)
                            {
                                try
                                {
                                    var namineeDetailsResponce = new NamineeDetailsResponce(record);
                                    if (namineeDetailsResponce.IsNomineeAvailble)
                                        _reportNamineeDetailsResponceList.Add(namineeDetailsResponce);
                                    else
                                    {
                                        ReportData.LastMFRequestID = string.Empty;
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    TTLogger.GetLogger().Error("ParseData: Error while Parsing : TradeRequestGetNamineeListResponse" + ex.Message);
                                }
                            }
                            if (_reportNamineeDetailsResponceList.Count >= responseCartCount)
                            {
                                if (OnNamineeDetailsResponce != null)
                                    OnNamineeDetailsResponce(_reportNamineeDetailsResponceList);
                                ReportData.LastMFRequestID = string.Empty;
                            }
                        }
                        else
                        {
                            // In this branch an unavailable record is also logged at debug level
                            // before the early return.
                            foreach (var record in records)
                            {
                                try
                                {
                                    var namineeDetailsResponce = new NamineeDetailsResponce(record);
                                    if (namineeDetailsResponce.IsNomineeAvailble)
                                        NamineeDetialsList.Add(namineeDetailsResponce);
                                    else
                                    {
                                        TTLogger.GetLogger().Debug("ParseData: Error while Parsing : TradeRequestGetNamineeListResponse");
                                        ReportData.LastMFRequestID = string.Empty;
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // ToString logs the full exception text, including the stack
                                    // trace, unlike the message-only logging in the other nominee
                                    // branch.
                                    TTLogger.GetLogger().Error("ParseData: Error while Parsing : TradeRequestGetNamineeListResponse" + ex?.ToString());
                                }
                            }
                            if (NamineeDetialsList.Count >= responseCartCount)
                            {
                                if (OnRepNamineeDetailsResponce != null)
                                    OnRepNamineeDetailsResponce(NamineeDetialsList);
                                ReportData.LastMFRequestID = string.Empty;
                            }
                        }
                        break;
                    // This code passes Enum.Parse and matches the switch, but nothing is done with
                    // the packet.
                    case Constants.TradeRequestTranCode.TradeRequestCreateSessionResponse:
                        break;

                }

            }
            catch (Exception ex)
            {
                // Catches failures outside the per-record handlers, such as the count conversions,
                // Join or Enum.Parse. The packet is then dropped with no message to the user and
                // without clearing LastMFRequestID.
                TTLogger.GetLogger().Error(ex);
            }
        }



    }
}
