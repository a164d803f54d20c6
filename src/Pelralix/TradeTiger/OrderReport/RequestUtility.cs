/*
 * Keeps one shared set of report holders and routes report traffic to them by report name.
 * SetObjectForRequest takes each holder from its static instance and registers it with
 * Global.ReportData. The same PreRequest dictionary is then used to dispatch raw response lines
 * (UpdateReportResponce) and confirmations (UpdateConfirmation), and to flip every report's
 * download state. Other methods build market-watch subscription lists from report rows, sort
 * report names into cash, auto or other groups, clear report tables, and raise events that callers
 * subscribe to for requests, alerts and window updates.
 */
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
        #region "Events"

        public delegate void OnDpAlertHandler();

        /// <summary>
        /// Raised with no arguments by RaiseOnRepCompleted.
        /// </summary>
        public event OnDpAlertHandler OnDpAlert;

        public delegate void OnLoggerHandler(object sender, string s);

        public event OnLoggerHandler OnLogger;

        public delegate void OnPreReqHandler(string req);

        /// <summary>
        /// Raised by RaiseOnRequest with the query string passed through unchanged.
        /// </summary>
        public event OnPreReqHandler OnPreReqsend;

        public delegate void OnScripReqHandler(List<MarketWatchItem> e, bool isSubscrib);

        public event OnScripReqHandler OnScripReq;

        public delegate void OnOrderTradeConfirmationHandler(string message, Brush e);

        public event OnOrderTradeConfirmationHandler OnOrderTradeConfirmation;


        public delegate void OnRaiseReportWndHandler(string s, string custID);

        public event OnRaiseReportWndHandler OnRaiseReportWnd;

        public delegate void OnGraphRequestMarketPriceHanlder(List<MarketWatchItem> e);

        /// <summary>
        /// Raised by GrapahHeadRequest and by GraphMarketPrice, each time with a non-empty list of
        /// items.
        /// </summary>
        public event OnGraphRequestMarketPriceHanlder OnGraphMarketPriceRequest;

        public delegate void OnDynamicColor(object sender);

        public event OnDynamicColor OnDynaColor;

        /// <summary>
        /// Passes this instance as the sender and does nothing when no handler is attached.
        /// </summary>
        public void RaiseOnDynaColo()
        {
            if (OnDynaColor != null)
            {
                OnDynaColor.Invoke(this);
            }
        }



        /// <summary>
        /// Forwards the message and customer ID unchanged, and only when a handler is attached.
        /// </summary>
        public void RaiseOnReWnd(string msg, string custID)
        {
            if (OnRaiseReportWnd != null)
            {
                OnRaiseReportWnd.Invoke(msg, custID);
            }
        }

        public delegate void OnDynamicReqHandler(string req, string exc);

        public event OnDynamicReqHandler OnDynamicReqsend;

        #endregion

        #region "Constracter"

        /// <summary>
        /// Private, so instances can only be created from inside this class; construction wires
        /// every report holder at once through SetObjectForRequest.
        /// </summary>
        private RequestUtility()
        {
            SetObjectForRequest();
        }

        #endregion


        #region "Public variables"

        /// <summary>
        /// Report holders below are assigned once in SetObjectForRequest, and each points at the
        /// same instance that is registered with Global.ReportData.
        /// </summary>
        public NCOrder oNCOrder;

        public Netposition oNetposition;

        public NFOrders oNFOrders;

        public NFNetPostion oNFNetPostion;

        public DPSR oDPSR;

        public Limitstatement oLimitstatement;

        public UnsettledPos oUnsettledPos;

        public NCIntradayLimit oNCIntradayLimit;

        public NFULWiseMargin oNFULWiseMargin;

        public MXLimitstatement oMXLimitstatement;

        public NewOrderDetails oOrderDetails;

        public TrailDetails oTrailDetails;

        public NewTradeDetails oNewTradeDetails;

        public DerOrderDetails oDerOrderDetails;

        public DerTradeDetails oDerTradeDetails;

        public NCCurrencyLimit oNCCurrencyLimit;

        public ClientavailLimit oClientavailLimit;

        public TradeReport oNCTradeReport;


        /// <summary>
        /// Queue singletons are stored for use elsewhere in the class but are not registered as
        /// pre-requests.
        /// </summary>
        public FeedQueue oFeedQueue;

        public ReportAckQueue oReportAckQueue;


        /// <summary>
        /// Maps a request ID to a report name. UpdateReportResponce and IsOtherReports read it, and
        /// starts empty in SetObjectForRequest.
        /// </summary>
        public Dictionary<string, string> oReqId;

        #endregion

        #region "Public properties"


        #endregion

        #region "Public Variables"

        /// <summary>
        /// Keyed by market-watch token, with the item's Segment as value. Only the first entry for
        /// a token is kept, because GrapahHeadRequest adds a token only when it is absent.
        /// </summary>
        public Dictionary<string, string> dicSubscripedList = new Dictionary<string, string>();

        #endregion

        #region "Private Variables"

        /// <summary>
        /// Only ClearDynamicDatasourceColumns touches it here, and only when it is not null.
        /// </summary>
        private DataTable dtDataSource;

        /// <summary>
        /// Holds the same dictionary object as Global.ReportData.PreRequestDictionary, so
        /// registrations and state changes made through either reference are visible through both.
        /// </summary>
        private Dictionary<string, PreRequest> oRequstMasterHolder;

        /// <summary>
        /// Kept between calls to UpdateReportResponce, so lines that do not carry the matching tran
        /// code go to whichever report was last resolved.
        /// </summary>
        private string currentReportsName;

        /// <summary>
        /// Reset to empty at the start of each UpdateConfirmation and then set from the tran-code
        /// mapping.
        /// </summary>
        private string confirmReportsName;

        /// <summary>
        /// The four limit-update flags below are all set back to false by ClearDynamicValue.
        /// </summary>
        public bool isUpdateColumns;

        public bool isLimitUPdate;

        public bool isLimitUPdateFno;


        public bool isLimitUpdateCURR;

        public bool isAllExScripDownloaded;

        public bool isRequest;

        public string cashLmt;

        public bool isFirstLmtUpdate;

        #endregion

        #region "Private Function"

        /// <summary>
        /// Each holder is read from its static instance, or from RequestUtilityNew for the order,
        /// net-position, derivative net-position and DPSR reports, and then registered under a
        /// fixed integer index. Every method in this class that works with report holders relies on
        /// these fields being non-null after construction.
        /// </summary>
        private void SetObjectForRequest()
        {
            oNCOrder = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder;
            Global.ReportData.AddPreReqInstance(oNCOrder, 0);
            oNetposition = RequestUtilityNew.ObjRequestUtilityNew.oNetposition;
            Global.ReportData.AddPreReqInstance(oNetposition, 1);
            oNFOrders = NFOrders.OBJNFOrdersHolder;
            Global.ReportData.AddPreReqInstance(oNFOrders, 6);
            oNFNetPostion = RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion;
            Global.ReportData.AddPreReqInstance(oNFNetPostion, 7);
            oDPSR = RequestUtilityNew.ObjRequestUtilityNew.oDPSR;
            Global.ReportData.AddPreReqInstance(oDPSR, 3);
            oLimitstatement = Limitstatement.OBJLimitMasterHolder;
            Global.ReportData.AddPreReqInstance(oLimitstatement, 2);
            oUnsettledPos = UnsettledPos.OBJUnSettledPosholder;
            Global.ReportData.AddPreReqInstance(oUnsettledPos, 4);
            oNCIntradayLimit = NCIntradayLimit.OBJNCIntradayLimitHolder;
            Global.ReportData.AddPreReqInstance(oNCIntradayLimit, 5);
            oNFULWiseMargin = NFULWiseMargin.OBJNFULWiseMarginHolder;
            Global.ReportData.AddPreReqInstance(oNFULWiseMargin, 8);
            oMXLimitstatement = MXLimitstatement.OBJMXLimitMasterHolder;
            Global.ReportData.AddPreReqInstance(oMXLimitstatement, 9);
            oTrailDetails = TrailDetails.OBJTrailDetails;
            Global.ReportData.AddPreReqInstance(oTrailDetails, 10);
            oOrderDetails = NewOrderDetails.OBJNewOrderDetailsholder;
            Global.ReportData.AddPreReqInstance(oOrderDetails, 11);
            oNewTradeDetails = NewTradeDetails.OBJNewTradeDetailholder;
            Global.ReportData.AddPreReqInstance(oNewTradeDetails, 19);
            oDerOrderDetails = DerOrderDetails.OBJNFOrderDetaiHolder;
            Global.ReportData.AddPreReqInstance(oDerOrderDetails, 20);
            oDerTradeDetails = DerTradeDetails.OBJNFTradeDetailsHolder;
            Global.ReportData.AddPreReqInstance(oDerTradeDetails, 21);
            oNCCurrencyLimit = NCCurrencyLimit.OBJNCUtilityMasterHolder;
            Global.ReportData.AddPreReqInstance(oNCCurrencyLimit, 22);
            oClientavailLimit = ClientavailLimit.OBJNCClientAvailHolder;
            Global.ReportData.AddPreReqInstance(oClientavailLimit, 24);
            oNCTradeReport = TradeReport.OBJTradeMastyerHolder;
            Global.ReportData.AddPreReqInstance(oNCTradeReport, 23);
            // Feed, acknowledgement and report queues plus the voice-logger data object are only
            // cached here, not passed to AddPreReqInstance.
            oFeedQueue = FeedQueue.OBJFeedQueue;
            oReportAckQueue = ReportAckQueue.OBJReportAckQueue;
            oReportQueue = ReportQueue.OBJReportQueue;
            oReqId = new Dictionary<string, string>();
            // Dictionary assignment shares the reference, so later AddPreReqInstance calls still
            // show up in oRequstMasterHolder.
            oRequstMasterHolder = Global.ReportData.PreRequestDictionary;
            oWriteVoiceLoggerData = WriteVoiceLoggerData.OBJWriteVoiceLoggerData;
        }

        #endregion

        #region "Public Function"


        /// <summary>
        /// Marks two keys ("RnfOrder" and "RnCNFNetPostionReport") as pending and every other
        /// registered report as already requested. A failure on one key is logged and the loop
        /// moves on to the next key.
        /// </summary>
        public void SetReportRequestStatus()
        {
            foreach (var key in oRequstMasterHolder.Keys)
            {
                try
                {
                    // Only the value object's property changes, so the dictionary itself is not
                    // modified while its keys are being enumerated.
                    if (key == "RnfOrder" || key == "RnCNFNetPostionReport")
                    {
                        oRequstMasterHolder[key].isRequestDownloaded = PreRequest.isRequest.isRequestPending;
                    }
                    else
                    {
                        oRequstMasterHolder[key].isRequestDownloaded = PreRequest.isRequest.isRequested;
                    }
                }
                catch (Exception ex)
                {
                    OnError("Error while processing request RequestUtility.SetReportRequestStatus: " + ex.Message +
                            ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Two names return true and two return false before enum parsing is tried. Any other name
        /// must parse as a ReportsName. Example: "RnCDPSR" parses and hits the case list, so it
        /// returns true. A name that does not parse throws inside the try, is logged, and returns
        /// false.
        /// </summary>
        public bool IsCashReport(string reportName)
        {
            try
            {
                // Names are trimmed for these string checks, but the untrimmed name is what gets
                // passed to Enum.Parse below.
                if (reportName.Trim() == Global.Constants.CommodityReport || reportName.Trim() == "RnCACCLimitReport")
                {
                    return true;
                }
                // The currency and commodity-index limit report keys count as non-cash even if
                // they would also parse as an enum value.
                if (reportName.Trim() == NCCurrencyLimit.strReportKey ||
                    reportName.Trim() == MXLimitstatement.strReportKey)
                {
                    return false;
                }
                switch (
                    (ReportsName)
                        Enum.Parse(typeof (ReportsName), reportName))

                {
                    case ReportsName.RnCNetCashPositionRpt:
                    case ReportsName.RnCOUnSettledPos:
                    case ReportsName.RnCDPSR:
                    case ReportsName.RnCIntradayLimit:
                    case ReportsName.RnCNetTurnoverReport:
                    case ReportsName.RnCOrder:
                    case ReportsName.RnCMarginUtilisationReport:
                    case ReportsName.RnCOrderDetail:
                    case ReportsName.RnCACCLimitReport:
                    case ReportsName.RnCTrailDetails:
                    case ReportsName.RnCTradeReport:
                    case ReportsName.RnCTradeDetail:
                    case ReportsName.NCTrailReport:
                    case ReportsName.NCPartTradeReport:
                        return true;
                }
                // Names that parse but are not in the case list, such as derivative reports, are
                // not cash reports.
                return false;
            }
            catch (Exception ex)
            {
                OnError("Error while Adding request RequestUtility.IsCashRepot: " + ex.Message + " " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Builds the header from the raw fields. When its tran code matches the one returned by
        /// ReportText(26415), the report name is refreshed from oReqId using the request ID. The
        /// whole line is then handed to that report's PreRequest to parse its own fields.
        /// </summary>
        public void UpdateReportResponce(string[] inData)
        {
            try
            {
                var hdr = new OrderReportHeader(inData);

                if (hdr.TranCode == ReportText(26415))
                {
                    // When the request ID is not in oReqId, TryGetValue sets currentReportsName to
                    // null. The lookup below then throws, and the catch logs "Report name not
                    // found".
                    oReqId.TryGetValue(hdr.RequestID, out currentReportsName);
                }
                PreRequest oPreRequest = null;
                oRequstMasterHolder.TryGetValue(currentReportsName, out oPreRequest);
                // A name that resolves but has no registered PreRequest leaves oPreRequest null,
                // so the line is dropped without an error.
                if (oPreRequest != null)
                    oPreRequest.setMemberVariables(inData);
            }
            catch (Exception ex)
            {
                OnError("Error while adding request RequestUtility.UpdateReportResponse: " +
                        (string.IsNullOrEmpty(currentReportsName) ? "Report name not found" : currentReportsName) +
                        " : " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps the header's tran code to a report key and hands the raw line to that PreRequest's
        /// UpdateConfirmation. Tran codes that do not parse throw and are logged.
        /// </summary>
        public void UpdateConfirmation(string[] inData)
        {
            try
            {
                confirmReportsName = string.Empty;
                var dynaHeaderConfirn =
                    new OrderReportHeader(inData);
                // Parsing uses the header's reportName field, not TranCode as UpdateReportResponce
                // does.
                var reportsName =
                    (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode),
                        dynaHeaderConfirn.reportName);
                switch (reportsName)
                {
                    case Constants.TradeRequestTranCode.tcOrderconfirm:
                        confirmReportsName = "RnCOrder";
                        break;
                    case Constants.TradeRequestTranCode.tOrderCancel:
                        confirmReportsName = "RnCNetCashPositionRpt";
                        break;
                    case Constants.TradeRequestTranCode.tFOrderConfirmation:
                        confirmReportsName = "RnfOrder";
                        break;
                    case Constants.TradeRequestTranCode.tFOrderCancel:
                        confirmReportsName = "RnCNFNetPostionReport";
                        break;
                    case Constants.TradeRequestTranCode.tCurrencyLimitReport:
                        confirmReportsName = "RnCNCCurrencyLimitstatement";
                        break;
                    case Constants.TradeRequestTranCode.tLimitReport:
                        confirmReportsName = "RnCLimitstatement";
                        break;
                    case Constants.TradeRequestTranCode.tUnSettledPosReport:
                        confirmReportsName = "RnCUnSettledPos";
                        break;
                    case Constants.TradeRequestTranCode.tNFULMarginReport:
                        confirmReportsName = "RnfULWiseMarginReport";
                        break;
                    case Constants.TradeRequestTranCode.tDPSRReport:
                        confirmReportsName = "RnCDPSR";
                        break;
                    case Constants.TradeRequestTranCode.tIndexLimitReport:
                        confirmReportsName = "RnCMXLimitstatement";
                        break;
                    // Tran codes without a mapping return without touching any report.
                    default:
                        return;
                }

                // The indexer throws KeyNotFoundException when the mapped key was never
                // registered. The catch only logs the message.
                oRequstMasterHolder[confirmReportsName].UpdateConfirmation(inData);
            }
            catch (Exception ex)
            {
                OnError("Error while adding request RequestUtility.UpdateConfirmation: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets every registered report back to pending without taking a lock.
        /// ResetOldReqDictionary does the same under a lock on the dictionary.
        /// </summary>
        public void UpdateStatus()
        {
            foreach (var key in oRequstMasterHolder.Keys)
            {
                try
                {
                    oRequstMasterHolder[key].isRequestDownloaded = PreRequest.isRequest.isRequestPending;
                }
                catch (Exception ex)
                {
                    OnError("Error while processing request RequestUtility.UpdateStatus: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Collects a market-watch item for each row of the net-turnover, DPSR or derivative
        /// net-position table. It records each token in dicSubscripedList and raises
        /// OnGraphMarketPriceRequest once with the whole list. Any other report name leaves the
        /// list empty, so nothing is raised.
        /// </summary>
        public void GrapahHeadRequest(string reportName)
        {
            try
            {
                var oSubscripList = new List<MarketWatchItem>();
                switch (reportName)
                {
                    case Global.Constants.NCNetTrunOvereportName:
                        // Row count is read before the lock is taken; the lock then guards the
                        // enumeration against other code that locks the same table.
                        if (oNetposition.dtNetPostionReport.Rows.Count > 0)
                        {
                            lock (oNetposition.dtNetPostionReport)
                            {
                                foreach (DataRow dr in oNetposition.dtNetPostionReport.AsEnumerable())
                                {
                                    try
                                    {
                                        var lis = new MarketWatchItem();
                                        // The token here is always the segment followed by the row
                                        // value, and Segment is left unset on
                                        // these items. As a result, dicSubscripedList entries
                                        // added from this method carry a null segment.
                                        lis.Token =
                                            GeneralFunctions.GetExchangeSegment(dr[ReportText(20)].ToString()) +
                                            dr[ReportText(2004)].ToString();
                                        lis.ExchangeCode = dr[ReportText(20)].ToString();
                                        lis.ExchangeSegment =
                                            GeneralFunctions.GetExchangeSegment(dr[ReportText(20)].ToString());
                                        if (lis.Token == null) continue;
                                        // A token already present keeps its first entry, but the
                                        // item is still added to oSubscripList, so the event list
                                        // can repeat tokens.
                                        if (!dicSubscripedList.ContainsKey(lis.Token))
                                        {
                                            dicSubscripedList.Add(lis.Token, lis.Segment);
                                        }
                                        oSubscripList.Add(lis);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failing row is reported to the window exception
                                        // handler and the loop continues with the next row.
                                        GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, ex);
                                    }
                                }
                            }
                        }
                        break;
                    case "RnCDPSR":
                        if (oDPSR.dtDPSRReport.Rows.Count > 0)
                        {
                            lock (oDPSR.dtDPSRReport)
                            {
                                foreach (DataRow dr in oDPSR.dtDPSRReport.AsEnumerable())
                                {
                                    try
                                    {
                                        var lis = new MarketWatchItem();
                                        lis.Token =
                                            GeneralFunctions.GetExchangeSegment(dr[ReportText(20)].ToString()) +
                                            dr[ReportText(2004)].ToString();
                                        lis.ExchangeCode = dr[ReportText(20)].ToString();
                                        lis.ExchangeSegment =
                                            GeneralFunctions.GetExchangeSegment(dr[ReportText(20)].ToString());
                                        if (lis.Token == null) continue;
                                        if (!dicSubscripedList.ContainsKey(lis.Token))
                                        {
                                            dicSubscripedList.Add(lis.Token, lis.Segment);
                                        }
                                        oSubscripList.Add(lis);
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, ex);
                                    }
                                }
                            }
                        }
                        break;
                    case Global.Constants.NetFutForReport:
                        if (oNFNetPostion.dtNFNetPostionReport.Rows.Count > 0)
                        {
                            lock (oNFNetPostion.dtNFNetPostionReport)
                            {
                                foreach (
                                    DataRow dr in oNFNetPostion.dtNFNetPostionReport.AsEnumerable())
                                {
                                    try
                                    {
                                        var lis = new MarketWatchItem();
                                        // Derivative rows take the token straight from one column,
                                        // while the cash cases above build it as segment plus row
                                        // value.
                                        lis.Token = dr[ReportText(14427)].ToString();
                                        lis.ExchangeCode = dr[ReportText(20)].ToString();
                                        lis.ExchangeSegment =
                                            GeneralFunctions.GetExchangeSegment(dr[ReportText(20)].ToString());
                                        if (lis.Token == null) continue;
                                        if (!dicSubscripedList.ContainsKey(lis.Token))
                                        {
                                            dicSubscripedList.Add(lis.Token, lis.Segment);
                                        }
                                        oSubscripList.Add(lis);
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, ex);
                                    }
                                }
                            }
                        }
                        break;
                }
                // Raised only after the lock is released and only when at least one row produced
                // an item.
                if (oSubscripList.Count > 0 && OnGraphMarketPriceRequest != null)
                {
                    OnGraphMarketPriceRequest.Invoke(oSubscripList);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, ex);
            }
        }


        /// <summary>
        /// Forwards a non-empty list to OnGraphMarketPriceRequest. A null list throws at the Count
        /// check.
        /// </summary>
        public void GraphMarketPrice(List<MarketWatchItem> lis)
        {
            if (lis.Count > 0)
            {
                if (OnGraphMarketPriceRequest != null)
                {
                    OnGraphMarketPriceRequest.Invoke(lis);
                }
            }
        }

        /* Order trade confirmation*/

        public void RaiseOnOrderTradeConfirmation(string p, Brush brush)
        {
            if (OnOrderTradeConfirmation != null)
            {
                OnOrderTradeConfirmation.Invoke(p, brush);
            }
        }

        #region Clear all report data      

        /// <summary>
        /// Clears the rows of every cash, derivative, currency and commodity report table held
        /// here, then the voice-logger collections and the columns of dtDataSource, and clears
        /// Constants.IsDynaReq. The steps run in order inside one try, so a null table stops the
        /// remaining clears and the error is only logged.
        /// </summary>
        public void ClearDynamicValue()
        {
            try
            {
                isLimitUPdate = false;
                isLimitUPdateFno = false;
                isLimitUPdateCom = false;
                isLimitUpdateCURR = false;
                // Rows.Clear keeps each table's column schema, so the tables can be filled again
                // without being rebuilt.
                oNCOrder.dtTradeDetail.Rows.Clear();
                oNCOrder.dtNewOrderDetails.Rows.Clear();
                oNCOrder.dtBktDetails.Rows.Clear();
                oTrailDetails.dtTrlDetails.Rows.Clear();
                oNCOrder.dtOrderReport.Rows.Clear();
                oDPSR.dtDPSRReport.Rows.Clear();
                oLimitstatement.dtLimitReport.Rows.Clear();
                oUnsettledPos.dtUnSettledPos.Rows.Clear();
                oNCIntradayLimit.dtIntradayLimitDetails.Rows.Clear();
                oNCIntradayLimit.dtIntradayLimit.Rows.Clear();
                oNetposition.dtNetTurnOverReport.Rows.Clear();
                oNetposition.dtNetPostionReport.Rows.Clear();
                oDerOrderDetails.dtNFOrderDetail.Rows.Clear();
                oDerTradeDetails.dtNFTradeDetail.Rows.Clear();
                oNFOrders.dtNFOrderReport.Rows.Clear();
                oNFULWiseMargin.dtNFULWiseMarginReport.Rows.Clear();
                oNFNetPostion.dtNFNetPostionReport.Rows.Clear();
                oMXLimitstatement.dtMXLimitStatement.Rows.Clear();
                oNCCurrencyLimit.dtNCCurLimitStatement.Rows.Clear();
                WriteVoiceLoggerData.OBJWriteVoiceLoggerData.ClearAllCollections();
                // Column removal runs after the row clears so that dtDataSource is emptied of both
                // rows and schema.
                this.ClearDynamicDatasourceColumns();
                Constants.IsDynaReq = false;
            }
            catch (Exception ex)
            {
                OnError("Error while Clear DataTable RequestUtility.ClearDynamicValue: " + ex.Message);
            }
        }

        /// <summary>
        /// Drops the columns of the client-wise table last taken for a view (dtDataSource), after
        /// ClearDynamicValue has emptied the report rows.
        /// </summary>
        private void ClearDynamicDatasourceColumns()
        {
            if (dtDataSource != null)
            {
                dtDataSource.Columns.Clear();
            }
        }


        #endregion

        #region Send request for all Reports

        #region send request for login/ de-login

        /// <summary>
        /// Passes the query text as given to whoever sends pre-requests, and only when a handler is
        /// attached.
        /// </summary>
        public void RaiseOnRequest(string Qry)
        {
            if (OnPreReqsend != null)
            {
                OnPreReqsend.Invoke(Qry);
            }
        }

        /// <summary>
        /// Signals completion through OnDpAlert, which carries no data.
        /// </summary>
        public void RaiseOnRepCompleted()
        {
            if (OnDpAlert != null)
            {
                OnDpAlert.Invoke();
            }
        }

        #endregion

        #endregion

        #region "fetch data"

        /// <summary>
        /// Works on the trailing-details table held by oTrailDetails, finding rows by matching the
        /// TrigerKey column to orderId.
        /// </summary>
        public void UpdateTrailingReport(string orderId, string orderPrice, string targetPrice)
        {
            if (oTrailDetails.dtTrlDetails != null)
            {
                DataTable dt = oTrailDetails.dtTrlDetails;
                var rows = new DataRow[oTrailDetails.dtTrlDetails.Columns.Count];
                if (oTrailDetails.dtTrlDetails.Select("TrigerKey = '" + orderId + "'").Length > 0)
                {
                    rows[0]["LastModifiedBrokerID"] =
                        (int.Parse(oTrailDetails.dtTrlDetails.Compute(ReportText(27358), "").ToString()) + 1)
                            .ToString();
                    rows[0]["OrderPrice"] = orderPrice;
                    rows[0]["RelOrderPrice"] = orderPrice;
                    rows[0]["Target1"] = targetPrice;
                }
                oTrailDetails.dtTrlDetails.Rows.Add(rows);
                dt.Merge(oTrailDetails.dtTrlDetails);
            }
        }

        #endregion

        #region "Private funciton"

        #endregion

        #region "Finding Values"

        List<SessionData> FindingClientData = new List<SessionData>();

        /// <summary>
        /// Builds a filter from ReportText pieces with the segment and exchange code, closed by a
        /// quote, and returns the chosen column of the first matching net-turnover row as decimal.
        /// Returns 0 when no row matches. A non-numeric cell makes Convert.ToDecimal throw, and
        /// this method does not catch it.
        /// </summary>
        private decimal GetNetPosExchangeTradeValue(string exCode, string exSegment)
        {
            var rows = oNetposition.dtNetTurnOverReport.Select(ReportText(9853) + exSegment + ReportText(9452) + exCode + "'");

            if (rows.Length > 0)
                return Convert.ToDecimal(rows[0][ReportText(9669)].ToString());
            return 0.0m;
        }

        /// <summary>
        /// Same lookup as GetNetPosExchangeTradeValue but reads a different column from the first
        /// matching row. Returns 0 when no row matches.
        /// </summary>
        private decimal GetNetPosExchangeAverageValue(string exCode, string exSegment)
        {
            var rows = oNetposition.dtNetTurnOverReport.Select(ReportText(9853) + exSegment + ReportText(9452) + exCode + "'");

            if (rows.Length > 0)
                return Convert.ToDecimal(rows[0][ReportText(9637)].ToString());
            return 0.0m;
        }



        /// <summary>
        /// Only the exchange codes "NFO" and "BFO" produce a token, as code followed by segment,
        /// e.g. "NFO" and "X" give "NFOX". Other codes and null give an empty string.
        /// </summary>
        private static string GetTouchlinetoken(string exCode, string exSegment)
        {
            if (exCode != null && (exCode == "NFO" || exCode == "BFO"))
            {
                return exCode + exSegment;
            }
            return string.Empty;
        }

        #region Finding Available Limt for Period

        /// <summary>
        /// Picks the limit table for the segment, filters it, and returns column 1 of the first
        /// matching row as text. Returns "--" for segments with no case.
        /// </summary>
        public string GetAvailableLmt(Constants.SegmentType segType)
        {

            try
            {

                DataRow[] availLmts = null;
                switch (segType)
                {
                    case Constants.SegmentType.CASH:
                    case Constants.SegmentType.FNO:
                        // Cash and F&O share the same limit statement and filter. MCX and currency
                        // read their own tables with filters from ReportText.
                        availLmts = oLimitstatement.dtLimitReport.Select("Key93 = '0'");
                        break;
                    case Constants.SegmentType.MCX:
                        availLmts = oMXLimitstatement.dtMXLimitStatement.Select(ReportText(5182));
                        break;
                    case Constants.SegmentType.CURR:
                        availLmts = oNCCurrencyLimit.dtNCCurLimitStatement.Select(ReportText(6052));
                        break;
                }

                // Select returns an empty array rather than null, so an empty match makes
                // availLmts[0] throw. The catch logs it and the method returns "--".
                if (availLmts != null)
                    return availLmts[0][1].ToString();

                return "--";
            }
            catch (Exception exception)
            {
                OnError("Exception occured while getting avaialable limit " + exception);
            }
            return "--";
        }
        #endregion
        #region Finding Values
        #endregion

        #endregion



        #region Auto Notification

        /// <summary>
        /// Raises OnNewsNEventsStore with no arguments when a handler is attached.
        /// </summary>
        public void GetTNewsNEventsData()
        {
            if (OnNewsNEventsStore != null)
            {
                OnNewsNEventsStore.Invoke();
            }
        }

        #endregion

        #region Get Report

        /// <summary>
        /// Empties only the limit, currency, commodity-index, derivative net-position,
        /// net-turnover, derivative order and cash order tables, checking each holder and table for
        /// null first. Unlike ClearDynamicValue, it leaves the limit-update flags and dtDataSource
        /// columns alone.
        /// </summary>
        public void ClearOldReports()
        {
            try
            {
                // Cleared first so the dynamic-request flag is off even if a table clear below
                // throws.
                Constants.IsDynaReq = false;
                if (oLimitstatement != null)
                {
                    if (oLimitstatement.dtLimitReport != null)
                        oLimitstatement.dtLimitReport.Clear();
                }
                if (oNCCurrencyLimit != null && oNCCurrencyLimit.dtNCCurLimitStatement != null)
                    oNCCurrencyLimit.dtNCCurLimitStatement.Clear();
                if (oMXLimitstatement != null && oMXLimitstatement.dtMXLimitStatement != null)
                    oMXLimitstatement.dtMXLimitStatement.Clear();
                if (oNFNetPostion != null && oNFNetPostion.dtNFNetPostionReport != null)
                    oNFNetPostion.dtNFNetPostionReport.Clear();
                if (oNetposition != null && oNetposition.dtNetTurnOverReport != null)
                    oNetposition.dtNetTurnOverReport.Clear();
                if (oNFOrders != null && oNFOrders.dtNFOrderReport != null)
                    oNFOrders.dtNFOrderReport.Clear();
                if (oNCOrder != null && oNCOrder.dtOrderReport != null)
                    oNCOrder.dtOrderReport.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference,
                    "Error while clearing old reports ORIGIN:RequestUtility.ClearOldReports ",
                    ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Looks up the report name for a request ID and returns a pair whose meaning is fixed case
        /// by case. Missing names, the commodity report and names with no case give (false, true).
        /// A fixed set of limit and turnover keys gives (true, true). F&amp;O reports give (true,
        /// true) only when ReqId is the last one recorded for them, otherwise (true, false).
        /// </summary>
        public System.Tuple<bool, bool> IsOtherReports(string ReqId)
        {
            try
            { 
                string name = string.Empty;
                // An unknown ReqId leaves name null, which the next check treats like an empty
                // name.
                var isFound = oReqId.TryGetValue(ReqId, out name);
                if (string.IsNullOrEmpty(name) || name.Trim() == Global.Constants.CommodityReport)
                {
                    return Tuple.Create(false, true);
                }
                // These keys are compared as strings before enum parsing, so they are handled even
                // if they do not parse as ReportsName.
                if (name.Trim() == "RnCACCLimitReport" || name.Trim() == NCCurrencyLimit.strReportKey ||
                    name.Trim() == MXLimitstatement.strReportKey || name.Trim() == NFULWiseMargin.strReportKey ||
                    name.Trim() == Global.Constants.TurnoverReportName)
                {
                    return Tuple.Create(true, true);
                }
                // A name that does not parse throws. The catch reports it using
                // currentReportsName, not the name looked up here, and returns (false, true).
                switch ((ReportsName)Enum.Parse(typeof(ReportsName), name))
                {
                    // Example: a turnover reply whose ReqId equals LastNseFnoTurnOverRequestID
                    // returns (true, true). An older turnover request ID returns (true, false).
                    case ReportsName.RnfNetTurnoverReport:
                        if (Global.ReportData.LastNseFnoTurnOverRequestID == ReqId)
                        {
                            return Tuple.Create(true, true);
                        }
                        return Tuple.Create(true, false);
                    case ReportsName.RnfOrderSummary:
                    case ReportsName.RnfOrderDetail:
                    case ReportsName.RnfNetPositionSummary:
                    case ReportsName.RnfNetPostionDetail:
                    case ReportsName.RnfMarginUtilisationReport:
                    case ReportsName.RnfULWiseMarginReport:
                        if (Global.ReportData.LastNseFnoRequestID == ReqId)
                        {
                            return Tuple.Create(true, true);
                        }
                        return Tuple.Create(true, false);
                    // These two margin reports return (true, true) without any request-ID
                    // comparison.
                    case ReportsName.RnfNFULWiseMarginReport:
                    case ReportsName.RnfTMMargin:
                        return Tuple.Create(true, true);
                }
                // Parsed names with no case, such as cash reports, get the same result as an
                // unknown name.
                return Tuple.Create(false, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference,
                    "Error while call IsOtherReports functions. Ref:" + currentReportsName + "",
                    ex.Message + " " + ex.StackTrace);
                return Tuple.Create(false, true);
            }
        }

        #endregion

        /// <summary>
        /// Marks every registered report pending while holding a lock on the shared dictionary. Any
        /// other code that locks the same dictionary is kept out until the loop finishes.
        /// </summary>
        public void ResetOldReqDictionary()
        {
            try
            {
                lock (oRequstMasterHolder)
                {
                    foreach (var lis in oRequstMasterHolder)
                    {
                        oRequstMasterHolder[lis.Key].isRequestDownloaded = PreRequest.isRequest.isRequestPending;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference,
                    "Error while clearing old reports ORIGIN:RequestUtility.ResetOldReqDictionary ",
                    ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Matches the upper-cased name against five ReportText values before parsing it as
        /// ReportsName. There is no try here, so a null name or one that does not parse throws to
        /// the caller.
        /// </summary>
        public static bool IsNotAutoReport(string reportsName)
        {
            if (reportsName.ToUpper() == ReportText(28523) ||
                reportsName.ToUpper() == ReportText(28554) ||
                reportsName.ToUpper() == ReportText(28585) ||
                reportsName.ToUpper() == ReportText(28610) ||
                reportsName.ToUpper() == ReportText(28635))
                return true;
            // The parse uses the original casing, not the upper-cased form compared above.
            switch (((ReportsName)Enum.Parse(typeof(ReportsName), reportsName)))
            {
                case ReportsName.RnCOrder:
                case ReportsName.RnCMarginUtilisationReport:
                case ReportsName.NcCAPriceReport:
                case ReportsName.NfCOHLCReport:
                case ReportsName.RnCACCLimitReport:
                case ReportsName.RnfNFULWiseMarginReport:
                case ReportsName.RnfTMMargin:
                case ReportsName.RnfMarginUtilisationReport:
                case ReportsName.RnfULWiseMarginReport:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Covers the cash list from IsCashReport minus net turnover, order, margin utilisation and
        /// ACC limit. Names that do not parse throw ArgumentException to the caller, because there
        /// is no try.
        /// </summary>
        public static bool IsOldCashReport(string reportsName)
        {
            switch (((ReportsName)Enum.Parse(typeof(ReportsName), reportsName)))
            {
                case ReportsName.RnCNetCashPositionRpt:
                case ReportsName.RnCOUnSettledPos:
                case ReportsName.RnCDPSR:
                case ReportsName.RnCIntradayLimit:
                case ReportsName.RnCOrderDetail:
                case ReportsName.RnCTrailDetails:
                case ReportsName.RnCTradeReport:
                case ReportsName.RnCTradeDetail:
                case ReportsName.NCTrailReport:
                case ReportsName.NCPartTradeReport:
                    return true;
            }
            return false;
        }

        #endregion
    }
}
