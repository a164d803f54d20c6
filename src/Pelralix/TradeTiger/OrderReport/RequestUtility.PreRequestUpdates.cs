using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
namespace Pelralix.TradeTiger.OrderReport
{
    public partial class RequestUtility
    {
        /// <summary>
        /// Maps the report key names used in requests and responses to their handlers.
        /// Dictionary.Add throws on a duplicate key, so a second call fails on the first key, logs,
        /// and adds nothing more.
        /// </summary>
        public void ProcessAddIntoHashtablePreRequest()
        {
            try
            {
                oRequstMasterHolder.Add("RnCOrder", oNCOrder);
                oRequstMasterHolder.Add("RnCNetCashPositionRpt", oNetposition);
                oRequstMasterHolder.Add("RnCDPSR", oDPSR);
                oRequstMasterHolder.Add("RnCLimitstatement", oLimitstatement);
                oRequstMasterHolder.Add("RnCUnSettledPos", oUnsettledPos);
                oRequstMasterHolder.Add("RnCIntradayLimit", oNCIntradayLimit);
                oRequstMasterHolder.Add("RnCTrailDetails", oTrailDetails);
                oRequstMasterHolder.Add("RnCOrderDetail", oOrderDetails);
                oRequstMasterHolder.Add("RnCTradeReport", oNewTradeDetails);
                oRequstMasterHolder.Add("RnfOrder", oNFOrders);
                oRequstMasterHolder.Add("RnCNFNetPostionReport", oNFNetPostion);
                oRequstMasterHolder.Add("RnfULWiseMarginReport", oNFULWiseMargin);
                oRequstMasterHolder.Add("RnCNFOrderDetail", oDerOrderDetails);
                oRequstMasterHolder.Add("RnCNFTradeDetail", oDerTradeDetails);
                oRequstMasterHolder.Add("RnCMXLimitstatement", oMXLimitstatement);
                oRequstMasterHolder.Add("RnCNCCurrencyLimitstatement", oNCCurrencyLimit);
                oRequstMasterHolder.Add("RnCACCLimitReport", oClientavailLimit);
                // The NC trade report is keyed by the shared constant rather than a literal, so
                // the key matches what ProcessDynaNewTradeDetails records in oReqId.
                oRequstMasterHolder.Add(Global.Constants.NCTradeReportName, oNCTradeReport);
            }
            catch (Exception ex)
            {
                OnError("Error while Adding request RequestUtility.ProcessAddIntoHashtablePreRequest: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends at most one pending automatic report request per call. The loop breaks after the
        /// first report found in the IsNotRequested state, so callers have to call repeatedly to
        /// work through the whole list.
        /// </summary>
        public void UpdateExchangeRequest()
        {
            try
            {
                var isC = true;
                lock (oRequstMasterHolder)
                {
                    foreach (var key in oRequstMasterHolder.Keys)
                    {
                        try
                        {
                            // Manual reports and the older cash reports are never sent from here.
                            // Both helpers use Enum.Parse, so a key that is not a ReportsName name
                            // throws and is logged by the inner catch, and the loop moves on to
                            // the next key.
                            if (IsNotAutoReport(key) || IsOldCashReport(key)) { continue; }
                            var pre = oRequstMasterHolder[key];

                            if (pre.isRequestDownloaded == PreRequest.isRequest.IsNotRequested)
                            {
                                // The status is marked before the query is built. A report whose
                                // query comes back empty is therefore still treated as requested
                                // and is not retried on later calls.
                                pre.isRequestDownloaded = PreRequest.isRequest.isRequested;
                                // UpdateRequestQry is called twice, once to test and once to send.
                                // Any side effect it has happens twice.
                                if (!string.IsNullOrEmpty(pre.UpdateRequestQry(key)))
                                {
                                    OnPreReqsend(pre.UpdateRequestQry(key));
                                    isC = false;
                                }
                                // The break sits outside the empty-query check, so even a report
                                // that produced no query ends this call.
                                break;
                            }
                        }
                        catch (Exception ex1)
                        {
                            OnError("Error while processing request RequestUtility.UpdateExchangeRequest: " +
                                    ex1.Message + " " + ex1.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OnError("Error while processing request RequestUtility.UpdateExchangeRequest: " + ex.Message + " " +
                        ex.StackTrace);
            }
        }

        /// <summary>
        /// Same one-at-a-time rule as UpdateExchangeRequest, but for the non-cash reports. Cash
        /// reports are skipped before their status is touched, so they stay IsNotRequested for the
        /// cash path.
        /// </summary>
        public void UpdateExchangeReqForOtherRpts()
        {
            try
            {
                lock (oRequstMasterHolder)
                {
                    var isC = true;
                    foreach (var key in oRequstMasterHolder.Keys)
                    {
                        try
                        {
                            var pre = oRequstMasterHolder[key];

                            if (pre.isRequestDownloaded == PreRequest.isRequest.IsNotRequested)
                            {
                                if (IsCashReport(key)) continue;
                                pre.isRequestDownloaded = PreRequest.isRequest.isRequested;
                                if (!string.IsNullOrEmpty(pre.UpdateRequestQry(key)))
                                {
                                    OnPreReqsend(pre.UpdateRequestQry(key));
                                    isC = false;
                                }
                                break;
                            }
                        }
                        catch (Exception ex1)
                        {
                            OnError("Error while processing request RequestUtility.UpdateExchangeReqForOtherRpts: " +
                                    ex1.Message + " " + ex1.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OnError("Error while processing request RequestUtility.UpdateExchangeReqForOtherRpts: " +
                        ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Routes a live tick to the cash or the F&amp;O net position handler by its upper-cased
        /// exchange code. Ticks from any other exchange are ignored.
        /// </summary>
        public void UpdateCurrentPrice(Tick tick)
        {
            try
            {
                var exchange = tick.ExchCode.ToUpper();

                if (exchange == ReportText(2096) || exchange == "NFO" || exchange == ReportText(26687) ||
                    exchange == ReportText(26702) || exchange == "BFO" || exchange == ReportText(2101))
                {
                    oNetposition.UpdateCurrentRate(tick);
                }
                else if (exchange == ReportText(367) || exchange == ReportText(20164) ||
                         exchange == ReportText(26724) || exchange == ReportText(20169) ||
                         exchange == ReportText(26731) || exchange == ReportText(20174) ||
                         exchange == ReportText(378) || exchange == ReportText(19904) ||
                         exchange == ReportText(19874) || exchange == ReportText(26742) ||
                         exchange == ReportText(26753) || exchange == ReportText(19889))
                {
                    oNFNetPostion.UpdateCurrentRate(tick);
                }
            }
            catch (Exception ex)
            {
                OnError("Error while updating Ca Pro rate RequestUtility.UpdateCurrentRate: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a subscribe or unsubscribe list from the rows of one report. Report names not
        /// handled here send nothing.
        /// </summary>
        public void ProcessSubscripUnSubscription(string rprtName, bool isSubscrib)
        {
            var oSubscripList = new List<MarketWatchItem>();
            MarketWatchItem lis;
            try
            {
                switch (rprtName)
                {
                    case Global.Constants.NCNetTrunOvereportName:
                        // Dispatcher.Invoke is synchronous, so oSubscripList is fully filled
                        // before the count check below reads it.
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal,
                            new System.Threading.ThreadStart(delegate
                            {
                                lock (oNetposition.dtNetTurnOverReport)
                                {
                                    foreach (
                                        DataRow dr in oNetposition.dtNetTurnOverReport.AsEnumerable())
                                    {
                                        try
                                        {
                                            lis = new MarketWatchItem();
                                            lis.ExchangeCode = dr[ReportText(20)].ToString();
                                            lis.ExchangeSegment =
                                                GeneralFunctions.GetExchangeSegment(dr[ReportText(20)].ToString());
                                            lis.Segment = dr[ReportText(15337)].ToString();
                                            lis.Token = dr[ReportText(2004)].ToString();
                                            // dicSubscripedList keeps the first segment seen for a
                                            // token. The item is still added to the outgoing list
                                            // even when its token is already known.
                                            if (!dicSubscripedList.ContainsKey(lis.Token))
                                            {
                                                dicSubscripedList.Add(lis.Token,
                                                    lis.Segment);
                                            }
                                            oSubscripList.Add(lis);
                                        }
                                        catch (Exception ex)
                                        {
                                            OnError(
                                                "Error while adding scripts into collection RequestUtility.ProcessSubscripUnSubscription:  " +
                                                ex.Message + " " + ex.StackTrace);
                                        }
                                    }
                                }
                            }));
                        break;
                    case "RnCDPSR":
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal,
                            new System.Threading.ThreadStart(delegate
                            {
                                lock (oDPSR.dtDPSRReport)
                                {
                                    foreach (DataRow dr in oDPSR.dtDPSRReport.AsEnumerable())
                                    {
                                        try
                                        {
                                            lis = new MarketWatchItem();
                                            lis.ExchangeCode = dr[ReportText(20)].ToString();
                                            lis.ExchangeSegment =
                                                GeneralFunctions.GetExchangeSegment(dr[ReportText(20)].ToString());
                                            lis.Segment = dr[ReportText(2004)].ToString();
                                            // For DPSR the token is the exchange segment followed
                                            // by the row value, for example segment "1" and value
                                            // "22" give "122". The net turnover and F&O cases read
                                            // the token straight from a column instead.
                                            lis.Token = lis.ExchangeSegment + lis.Segment;
                                            if (!dicSubscripedList.ContainsKey(lis.Token))
                                            {
                                                dicSubscripedList.Add(lis.Token,
                                                    lis.Segment);
                                            }
                                            oSubscripList.Add(lis);
                                        }
                                        catch (Exception ex)
                                        {
                                            OnError(
                                                "Error while adding scripts into collection RequestUtility.ProcessSubscripUnSubscription:  " +
                                                ex.Message + " " + ex.StackTrace);
                                        }
                                    }
                                }
                            }));
                        break;
                    case Global.Constants.NetFutForReport:
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal,
                            new System.Threading.ThreadStart(delegate
                            {
                                // Each call replaces dtDataSource with a fresh client-wise table
                                // for index 6, and that new table is what gets locked and read.
                                dtDataSource = UpdateColumnsDta.GetClientWiseTableColumns(oNFNetPostion, 6);
                                lock (dtDataSource)
                                {
                                    foreach (DataRow dr in dtDataSource.AsEnumerable())
                                    {
                                        try
                                        {
                                            lis = new MarketWatchItem();
                                            lis.ExchangeCode = dr[ReportText(20)].ToString();
                                            lis.ExchangeSegment =
                                                GeneralFunctions.GetExchangeSegment(dr[ReportText(20)].ToString());
                                            lis.Token = dr[ReportText(14427)].ToString();
                                            lis.Segment = dr[ReportText(12692)].ToString();
                                            if (!dicSubscripedList.ContainsKey(lis.Token))
                                            {
                                                dicSubscripedList.Add(lis.Token,
                                                    lis.Segment);
                                            }
                                            oSubscripList.Add(lis);
                                        }
                                        catch (Exception ex)
                                        {
                                            OnError(
                                                "Error while adding scripts into collection RequestUtility.ProcessSubscripUnSubscription:  " +
                                                ex.Message + " " + ex.StackTrace);
                                        }
                                    }
                                }
                            }));
                        break;
                }
                // The event fires only when at least one row was collected and something is
                // subscribed, so an empty report sends no request.
                if (oSubscripList.Count > 0 && OnScripReq != null)
                {
                    OnScripReq.Invoke(oSubscripList, isSubscrib);
                }
            }
            catch (Exception ex)
            {
                OnError("Error while adding scripts into collection RequestUtility.ProcessSubscripUnSubscription:  " +
                        ex.Message);
            }
        }

        /// <summary>
        /// Ticks without a PriceOption are dropped before they reach Tick_Received.
        /// </summary>
        public void UpdateMarketPrice(Tick tick)
        {
            try
            {
                    if (tick.PriceOption == null)
                    {
                        return;
                    }
                    this.Tick_Received(tick);
            }

            catch (Exception ex)
            {
                OnError("Error while updating CaPro rate RequestUtility.UpdateCurrentRate: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the client-wise table for a view index. Several indices share one handler (10,
        /// 11 and 14 use oNCOrder, and 6 and 15 to 18 use oNFOrders), and the index itself is
        /// passed on to pick the table. Any index outside 0 to 20, or any failure, returns null.
        /// </summary>
        public DataTable UpdateDataSource(int indx)
        {
            try
            {
                switch (indx)
                {
                    case 0:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNCOrder, indx);
                    case 1:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNetposition, indx);
                    case 2:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oLimitstatement, indx);
                    case 3:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oDPSR, indx);
                    case 4:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oUnsettledPos, indx);
                    case 5:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNCIntradayLimit, indx);
                    case 6:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNFOrders, indx);
                    case 7:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNFNetPostion, indx);
                    case 8:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNFULWiseMargin, indx);
                    case 9:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oMXLimitstatement, indx);
                    case 10:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNCOrder, indx);
                    case 11:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNCOrder, indx);
                    case 12:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oTrailDetails, indx);
                    case 13:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oOrderDetails, indx);
                    case 14:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNCOrder, indx);
                    case 15:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNFOrders, indx);
                    case 16:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNFOrders, indx);
                    case 17:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNFOrders, indx);
                    case 18:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNFOrders, indx);
                    case 19:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNewTradeDetails, indx);
                    case 20:
                        return UpdateColumnsDta.GetClientWiseTableColumns(oNCCurrencyLimit, indx);
                }
            }
            catch (Exception ex)
            {
                OnError("Error while fetch datasource RequestUtility.UpdateDataSource: " + ex.Message);
                return null;
            }
            return null;
        }

        /// <summary>
        /// Clears the NC trade table first, so the response fills an empty table. The request ID is
        /// then recorded against the NC trade report name, which is how UpdateReportResponce routes
        /// the reply.
        /// </summary>
        public void ProcessDynaNewTradeDetails()
        {
            try
            {
                oNCTradeReport.dtNCTradeReport.Rows.Clear();
                var dynaHeader = new OrderReportHeader();
                dynaHeader.NoOfRecords = Constants.SessionID.ToString();
                // Both tran code and sender code start from 1880. The sender code appends the
                // exchange text to it.
                dynaHeader.TranCode = 1880.ToString();
                dynaHeader.senderCode = 1880.ToString() + ReportText(2096);
                dynaHeader.recvrCode = ReportText(23398);
                dynaHeader.UserID = ReportText(1221);
                dynaHeader.LoginID = ReportText(1221);
                dynaHeader.RequestID = "";
                dynaHeader.reportName = ReportText(2096);
                var headerTofliterFrmNcoder = new DynaPreRequestHeader
                {
                    PreRequestHeader = dynaHeader,
                    OrderLmt = ReportData.GetPrice(),
                    BrokerageLmt = ReportData.GetPrice(),
                    TradeReportLmt = ReportData.GetString(),
                    IpAddress = string.Empty,
                    CustomizedSymbol = string.Empty,
                    ColDetails = Global.Constants.DynaColor,
                    Remarks = string.Empty
                };
                // oReqId is a plain Dictionary, so Add throws if this request ID is already
                // present, and the catch logs it.
                RequestUtility.OBJRequestMastyerHolder.oReqId.Add(dynaHeader.RequestID, Global.Constants.NCTradeReportName);
                string xmlmessage = headerTofliterFrmNcoder.ToString();
                // Stored as the last cash request ID so that later responses can be compared
                // against it.
                ReportData.LastCashRequestID = dynaHeader.RequestID;
                RaiseOnRequest(xmlmessage);
            }
            catch (Exception ex)
            {
                OnError("Error while adding preRequest RequestUtility.ProcessDynaNewTradeDetail: " + ex.Message + " " +
                        ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds one SessionData per order row whose quantity is above zero. A quantity that does
        /// not convert to Int64 makes the whole call return null rather than an empty list.
        /// </summary>
        public List<SessionData> GetClientPositionData()
        {
            try
            {
                FindingClientData = oNCOrder.dtOrderReport.AsEnumerable()
                    .Where(p => Convert.ToInt64(p[ReportText(7879)].ToString()) > 0)
                    .Select(newSessData)
                    .ToList();
                return FindingClientData;
            }
            catch (Exception ex)
            {

                OnError("Error While getting client position details. ORIGIN RequestUtility.GetClientPositionDetails " + ex);
                return null;
            }
        }

        /// <summary>
        /// Turns an order row into a SessionData. A row whose type code is in neither list keeps
        /// BuySell "Buy" but gets a negative BuyQtyTaken and zero AuctionNo and Broker. For
        /// example, a sell of 50 gives BuyOpeningTotalQty 50, BuyOpeningNetQty 0 and BuyQtyTaken
        /// -50.
        /// </summary>
        private SessionData newSessData(DataRow dr)
        {
            var tranType = dr[ReportText(7369)].ToString().ToUpper();
            // The type code is compared as upper-cased text, so any padding or a different code
            // leaves the row neither buy nor sell.
            var isBuy = tranType == "1153" || tranType == "469";
            var isSell = tranType == "7107" || tranType == "7112" || tranType == "8129";
            var dataClient = new SessionData
            {
                AuctionNo = isBuy ? decimal.Parse(dr[ReportText(18387)].ToString()) : decimal.Zero,
                Broker = isSell ? decimal.Parse(dr[ReportText(18387)].ToString()) : decimal.Zero,
                BuyOpeningNetQty = isBuy ? Convert.ToInt64(dr[ReportText(7879)].ToString()) : 0L,
                BuyOpeningTotalQty = isSell ? Convert.ToInt64(dr[ReportText(7879)].ToString()) : 0L,
                BuyQtyTaken = isBuy
                    ? Convert.ToInt64(dr[ReportText(7879)].ToString())
                    : -Convert.ToInt64(dr[ReportText(7879)].ToString()),
                BuySell = isSell ? "Sell" : "Buy",
                Price = dr[ReportText(2004)].ToString(),
                OrderNumber = int.Parse(GetTouchlinetoken(dr[ReportText(20)].ToString(),
                    dr[ReportText(2004)].ToString())),
                TradeValue = GetNetPosExchangeTradeValue(dr[ReportText(20)].ToString(),
                    dr[ReportText(2004)].ToString()),
                Avgears = GetNetPosExchangeAverageValue(dr[ReportText(20)].ToString(),
                    dr[ReportText(2004)].ToString()),
                Asset = dr[ReportText(12969)].ToString(),
                Cash = ReportData.GetString(),
                STKNSE = dr[ReportText(12871)].ToString().ToUpperInvariant(),
                SYMBOLNSE = dr[ReportText(12871)].ToString().ToUpperInvariant()
            };
            return dataClient;
        }
    }
}
