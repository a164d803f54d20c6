/*
 * Holds the single shared instance that owns every report object, from orders, positions and
 * limits to DPSR, margins, trades and obligation lists, and routes traffic to them.
 * ProcessAddIntoHashtablePreRequest registers the handlers by report name. Each later
 * UpdateExchangeRequest call sends at most one pending request through OnPreReqsend. Server
 * responses arrive through UpdateReportResponce, which maps the request id to a report. Live
 * confirmations arrive through UpdateConfirmation, which maps the transaction code to a report.
 * Ticks, subscriptions, graph requests and the clear and reset methods all act on the same
 * objects, and each handler's request flags decide what gets requested again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.ReportServices.Properties;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using System.Windows.Threading;
using NFOrders = Pelralix.TradeTiger.OrderReport.NFOrders;
using Limitstatement = Pelralix.TradeTiger.OrderReport.Limitstatement;
using ReportAckQueue = Pelralix.TradeTiger.OrderReport.ReportAckQueue;
using ReportQueue = Pelralix.TradeTiger.OrderReport.ReportQueue;
using Resources = Pelralix.TradeTiger.ReportServices.Properties.Resources;
using static Pelralix.TradeTiger.AdvanceOptionChain.ExtensionMethods;


namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// It contains the various function and property for updation of various New Report .
    /// </summary>
    public partial class RequestUtilityNew
    {
        #region Delegate

        /// <summary>
        /// Signature of the OnDynaColor event; RaiseOnDynaColo passes the shared RequestUtilityNew
        /// instance as the sender, so handlers receive the singleton rather than a report object.
        /// </summary>
        public delegate void OnDynamicColor(object sender);

        #endregion

        #region Constructor

        /// <summary>
        /// Private so that the only instance is the static one behind ObjRequestUtilityNew.
        /// Instance field initializers run before this body, so dicOfColumn and
        /// _dicOfLimitRptRequest already exist when the DPSR column list is added below.
        /// </summary>
        private RequestUtilityNew()
        {
            // Builds and initialises every report object before anything else can touch them; the
            // handler table created here stays empty until ProcessAddIntoHashtablePreRequest is
            // called separately.
            ObjectIntializer();
            // Extra DPSR grid column headers handed out by GetNewColumns; DPSR is the only report
            // given such a list, so every other report name gets an empty array from that method.
            dicOfColumn.Add(ReportsName.DpsrReport, new[] {
                                                          "Sr No.","Bid Qty","Bid Price","Offer Price","Offer Qty"
                                                                ,"Quote","Total Bid Qty","Total Offer Qty","Total Bid Orders","Total Offer Orders"
                                                                });
        }

        #endregion

        #region Variables

        //holds true if limit report request is raised otherwise false
        private readonly Dictionary<ReportsName, bool> _dicOfLimitRptRequest = new Dictionary<ReportsName, bool>();

        /// <summary>
        /// Report name to the extra column headers for that report; filled once in the constructor
        /// and only read afterwards, by GetNewColumns.
        /// </summary>
        private readonly Dictionary<ReportsName, String[]> dicOfColumn = new Dictionary<ReportsName, String[]>();

        /// <summary>
        /// Created by the static initialiser through the private constructor, so the constructor
        /// and ObjectIntializer have already run by the time ObjRequestUtilityNew returns this
        /// instance.
        /// </summary>
        private static readonly RequestUtilityNew mObjRequestUtilityNew = new RequestUtilityNew();

        /// <summary>
        /// Holds the report request handlers.
        /// </summary>
        private Dictionary<ReportsName, PreRequest> _dicOfPreRequest;


        //contains status  of each report request
        private Dictionary<ReportsName, ReportStatus> _dicOfReportRequest;

        /// <summary>
        /// Holds subscribed scrips.
        /// </summary>
        public Dictionary<string, string> dicSubscripedList = new Dictionary<string, string>();


        /// <summary>
        ///       
        /// Contains NC Order Report .     
        /// </summary>
        public NCOrder oNCOrder;

        /// <summary>
        /// 
        /// Holds Netposition infomation.      
        /// </summary>
        public Netposition oNetposition;

        /// <summary>
        /// It Contains Future & option order report
        /// </summary>
        public NFOrders oNFOrders;

        /// <summary>
        /// Holds future options net position details.
        /// </summary>
        public NFNetPostion oNFNetPostion;

        /// <summary>
        /// 
        /// Holds Limit information.       
        /// </summary>
        public Limitstatement oLimitstatement;

        /// <summary>
        /// 
        /// Holds UnsettledPos which contain Unsettled postion report.        
        /// </summary>
        public UnsettledPos oUnsettledPos;

        /// <summary>
        /// 
        /// Contains Intraday limit report.       
        /// </summary>
        public NCIntradayLimit oNCIntradayLimit;

        /// <summary>
        /// 
        /// Holds DPSR which contain DPSR request.       
        /// </summary>
        public DPSR oDPSR;

        /// <summary>
        /// 
        /// Holds UL wise margin details.       
        /// </summary>
        public NFULWiseMargin oNFULWiseMargin;

        /// <summary>
        /// 
        /// Contains commodity limit report.       
        /// </summary>
        public MXLimitstatement oMXLimitstatement;

        /// <summary>
        /// 
        /// Holds Order details report.      
        /// </summary>
        public NewOrderDetails oOrderDetails;

        /// <summary>
        /// Contains trailing order details.
        /// </summary>
        public TrailDetails oTrailDetails;

        /// <summary>
        /// Contains new trade details.
        /// </summary>
        public NewTradeDetails oNewTradeDetails;

        /// <summary>
        /// Cash Currency Limit
        /// </summary>
        public NCCurrencyLimit oNCCurrencyLimit;

        /// <summary>
        /// Holds CAH Details (Client Availabel Detail)
        /// </summary>
        public ClientavailLimit oClientavailLimit;

        /// <summary>
        /// TO hold FNO Order
        /// </summary>
        public DerOrderDetails oDerOrderDetails;

        /// <summary>
        /// TO hold FNO trade
        /// </summary>
        public DerTradeDetails oNewDerTradeDetails;

        /// <summary>
        /// 
        /// Cash obligation list.     
        /// </summary>
        public CashObligationNew cashOblig;

        /// <summary>
        /// 
        /// Share oblitation list      
        /// </summary>
        public ShareObligationNew shareOblig;

        /// <summary>
        /// 
        /// SR Details list.      
        /// </summary>
        public SRDetailNew srDetail;

        /// <summary>
        /// 
        /// DP Details list      
        /// </summary>
        public DPDetailNew dpDetail;

        /// <summary>
        /// EMF detail variable
        /// </summary>
        public EMFDetailResponse emfDetail;

        /// <summary>
        /// EMF to DP detail variable
        /// </summary>
        public EMFToDPDetailResponse emfToDPDetail;

        /// <summary>
        /// 
        /// Contains Market Watch Feed.     
        /// </summary>
        public FeedQueue oFeedQueue;
        /// <summary>
        /// 
        /// Holds the report acknowledgement queue.       
        /// </summary>
        public ReportAckQueue oReportAckQueue;

        /// <summary>
        /// 
        /// Holds report information.     
        /// </summary>
        public ReportQueue oReportQueue;
        /// <summary>
        /// 
        /// Holds dictionary of REQ_ID Vs ReportName       
        /// </summary>
        public Dictionary<string, ReportsName> oReqId;

        /// <summary>
        /// 
        /// Holds dictionary of REQ_ID Vs ReportName       
        /// </summary>
        public Dictionary<string, ReportsName> oAdminReqId;

        //Represnts the Enum of report
        private ReportsName _reportName;

        /// <summary>
        /// Both limit update flags are reset to false whenever report tables are cleared through
        /// ClearRptDataTablesNew or ClearRptDataTables, so they start over after each clear.
        /// </summary>
        public bool isLimitUPdate = false;
        public bool isLimitUPdateFno = false;

        public string cashLmt;
        // Set when the cash limit statement completes a pay-in download (Limitstatement).
        public bool isFirstLmtUpdate;
        public string EMFLmt;
        #endregion

        #region Property

        /// <summary>
        /// Single instance of the class.
        /// </summary>
        public static RequestUtilityNew ObjRequestUtilityNew
        {
            // Always the same instance; there is no way to create a second one from outside the
            // class.
            get { return mObjRequestUtilityNew; }
        }

        #endregion

        #region Event

        /// <summary>
        /// Event gets fired if any Pre Request is there
        /// </summary>
        public Action<string> OnPreReqsend;

        /// <summary>
        /// Event gets fired if there is need to raise request for LMT at run time
        /// </summary>
        public Action OnLimitStmtReq;

        /// <summary>
        /// Event gets fired if there is need to subscribe scrip
        /// </summary>
        public Action<List<MarketWatchItem>, bool> OnScripReq;

        /// <summary>
        /// Event gets fired if there is need to plot graph at run time
        /// </summary>
        public Action<List<MarketWatchItem>> OnGraphMarketPriceRequest;

        /// <summary>
        /// Event gets fired if data in report changes
        /// </summary>
        Action _onDpRefresh;

        /// <summary>
        /// Custom accessors keep subscription lock-free: each one reads the current delegate,
        /// builds the new invocation list and swaps it in with Interlocked.CompareExchange only if
        /// the field still holds the value that was read.
        /// </summary>
        public event Action OnDpAlert
        {
            add
            {
                Action handler = _onDpRefresh;
                Action preValue;
                do
                {
                    preValue = handler;
                    Action newValue = (Action)Delegate.Combine(preValue, value);
                    // CompareExchange returns what the field held at the moment of the swap; if
                    // another thread changed _onDpRefresh in between, that newer value differs
                    // from preValue, the loop repeats with it, and neither subscription is lost.
                    handler = Interlocked.CompareExchange(ref _onDpRefresh, newValue, preValue);
                }
                while (handler != preValue);
            }
            // Mirrors add. Delegate.Remove drops the last matching occurrence of the handler, and
            // removing a handler that was never added yields the same list, so the swap succeeds
            // and the loop ends.
            remove
            {
                Action handler = _onDpRefresh;
                Action preValue;
                do
                {
                    preValue = handler;
                    Action newValue = (Action)Delegate.Remove(preValue, value);
                    handler = Interlocked.CompareExchange(ref _onDpRefresh, newValue, preValue);
                }
                while (handler != preValue);
            }
        }

        /// <summary>
        /// Fires if Trade / Order details updated
        /// </summary>
        public Action<String, BrushColor> OnOrderTradeConfirmation;
        /// <summary>
        /// Backing delegate for OnDynaColor, changed only through the compare-and-swap loops in the
        /// event accessors below.
        /// </summary>
        OnDynamicColor onDynaClr;

        /// <summary>
        /// Same lock-free add and remove pattern as OnDpAlert, applied to onDynaClr; a subscriber
        /// added twice is called twice.
        /// </summary>
        public event OnDynamicColor OnDynaColor
        {
            add
            {
                OnDynamicColor handler = onDynaClr;
                OnDynamicColor preValue;
                do
                {
                    preValue = handler;
                    OnDynamicColor newValue = (OnDynamicColor)Delegate.Combine(preValue, value);
                    handler = Interlocked.CompareExchange(ref onDynaClr, newValue, preValue);
                }
                while (handler != preValue);
            }
            remove
            {
                OnDynamicColor handler = onDynaClr;
                OnDynamicColor preValue;
                do
                {
                    preValue = handler;
                    OnDynamicColor newValue = (OnDynamicColor)Delegate.Remove(preValue, value);
                    handler = Interlocked.CompareExchange(ref onDynaClr, newValue, preValue);
                }
                while (handler != preValue);
            }
        }

        /// <summary>
        /// Invokes every OnDynaColor subscriber with this instance as sender and does nothing when
        /// no handler is attached.
        /// </summary>
        public void RaiseOnDynaColo()
        {
            if (onDynaClr != null)
                onDynaClr(this);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Error sink for most catch blocks in this class: it forwards the text to GeneralEvents
        /// with this instance as the source, so the failure becomes a general message and the
        /// exception does not reach the caller.
        /// </summary>
        private void ReportErrorLog(string message)
        {
            GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, this, message);
        }

        /// <summary>
        /// Creates all report objects and request dictionaries.
        /// </summary>
        private void ObjectIntializer()
        {
            // Each report object is created and then initialised with a report name. The name
            // given to Init is not always the key used later in _dicOfPreRequest, e.g. oNCOrder is
            // initialised with EOrder but registered as CashOrderReport, and oNewTradeDetails with
            // ETradeConfirm but registered as TradeDetailsReport.
            oNCOrder = new NCOrder();
            oNCOrder.Init(ReportsName.EOrder);
            oNetposition = new Netposition();
            oNetposition.Init(ReportsName.ENet);
            oOrderDetails = new NewOrderDetails();
            oOrderDetails.Init(ReportsName.OrderDetails);
            oDPSR = new DPSR();
            oDPSR.Init(ReportsName.DpsrReport);
            oLimitstatement = new Limitstatement();
            // oLimitstatement is the one object later registered for both LimitReport and
            // ComLimitReport; its pending and requested calls take the report name so the two can
            // be told apart inside it.
            oLimitstatement.Init(ReportsName.EquityCommodityLimit);
            oUnsettledPos = new UnsettledPos();
            oUnsettledPos.Init(ReportsName.UnsettledPositionReport);
            oNCIntradayLimit = new NCIntradayLimit();
            oNCIntradayLimit.Init(ReportsName.IntradayLimitReport);
            oTrailDetails = new TrailDetails();
            oTrailDetails.Init(ReportsName.TrailingOrderDetails);
            oNewTradeDetails = new NewTradeDetails();
            oNewTradeDetails.Init(ReportsName.ETradeConfirm);
            oNFOrders = new NFOrders();
            oNFOrders.Init(ReportsName.NCFOOrderReport);
            oNFNetPostion = new NFNetPostion();
            oNFNetPostion.Init(ReportsName.NCFONetPositionRpt);
            oNFULWiseMargin = new NFULWiseMargin();
            oNFULWiseMargin.Init(ReportsName.FOULWiseMarginRpt);
            oMXLimitstatement = new MXLimitstatement();
            oMXLimitstatement.Init(ReportsName.FOMarginCalcRpt);
            oDerOrderDetails = new DerOrderDetails();
            oDerOrderDetails.Init(ReportsName.NCFODerivativeOrderReport);
            oNewDerTradeDetails = new DerTradeDetails();
            oNewDerTradeDetails.Init(ReportsName.NCFODerivativeTradeReport);
            oNCCurrencyLimit = new NCCurrencyLimit();
            oNCCurrencyLimit.Init(ReportsName.NCCurrencyLimitRpt);
            oClientavailLimit = new ClientavailLimit();
            oClientavailLimit.Init(ReportsName.CAH);
            // The queues and the two request id maps get no Init call and start empty; this class
            // only reads oReqId and oAdminReqId when matching response packets.
            oFeedQueue = new FeedQueue();
            oReportAckQueue = new ReportAckQueue();
            oReportQueue = new ReportQueue();
            oReqId = new Dictionary<string, ReportsName>();
            oAdminReqId = new Dictionary<string, ReportsName>();
            // Both dictionaries exist from construction, but until
            // ProcessAddIntoHashtablePreRequest runs, request sending, response routing and
            // confirmation routing find no handler at all.
            _dicOfPreRequest = new Dictionary<ReportsName, PreRequest>();
            _dicOfReportRequest = new Dictionary<ReportsName, ReportStatus>();
            // The obligation, SR, DP and EMF holders are never registered as request handlers; in
            // this class they are only pruned by exchange type or EMF type in the clear methods.
            cashOblig = new CashObligationNew();
            shareOblig = new ShareObligationNew();
            srDetail = new SRDetailNew();
            dpDetail = new DPDetailNew();
            emfDetail = new EMFDetailResponse();
            emfToDPDetail = new EMFToDPDetailResponse();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the limit report request flag and raises the limit request if set.
        /// </summary>
        /// <param name="reportsName"></param>
        /// <param name="isLimitReq"></param>
        public void SetLimitRptRequest(ReportsName reportsName, bool isLimitReq)
        {
            // The lock covers both the write and the OnLimitStmtReq call, so a handler raised here
            // runs while _dicOfLimitRptRequest is locked and another SetLimitRptRequest caller
            // waits for it to finish.
            lock (_dicOfLimitRptRequest)
            {
                _dicOfLimitRptRequest[reportsName] = isLimitReq;
                // Only a true flag raises the request event; false is just recorded. Setting true
                // twice in a row raises the event twice, because the previous value is not
                // compared.
                if (_dicOfLimitRptRequest[reportsName])
                {
                    if (OnLimitStmtReq != null)
                        OnLimitStmtReq();
                }
            }
        }

        /// <summary>
        /// Gets the limit report request flag.
        /// </summary>
        /// <param name="reportsName"></param>
        /// <returns></returns>
        public bool GetLimitRptRequest(ReportsName reportsName)
        {
            // A report name never passed to SetLimitRptRequest reads as false, the same as an
            // explicit false.
            if (_dicOfLimitRptRequest.ContainsKey(reportsName))
                return _dicOfLimitRptRequest[reportsName];
            return false;
        }
       
        /// <summary>
        /// 
        /// Add Report in Hashtable.
        ///  
        /// </summary>
        public void ProcessAddIntoHashtablePreRequest()
        {
            // Must run once. A second call fails at the first Add, because Dictionary.Add throws
            // on an existing key, and the exception is only logged, so the table keeps its first
            // contents.
            try
            {
                _dicOfPreRequest.Add(ReportsName.CashOrderReport, oNCOrder); // CashOrder Report 
                _dicOfPreRequest.Add(ReportsName.CashNetPositionReport, oNetposition); // CashPosition Report 
                // LimitReport and ComLimitReport point to the same oLimitstatement object, so any
                // per-report state they need is kept inside that handler, keyed by report name.
                _dicOfPreRequest.Add(ReportsName.LimitReport, oLimitstatement); //Limit Report 
                _dicOfPreRequest.Add(ReportsName.ComLimitReport, oLimitstatement); //Limit Report 
                _dicOfPreRequest.Add(ReportsName.UnsettledPositionReport, oUnsettledPos); // unsetteled Position Report 
                _dicOfPreRequest.Add(ReportsName.IntradayLimitReport, oNCIntradayLimit); // Intraday Limit Report 
                _dicOfPreRequest.Add(ReportsName.DpsrReport, oDPSR); // DPSR Report 
                _dicOfPreRequest.Add(ReportsName.TrailingOrderDetails, oTrailDetails); // TradeDetails Report 
                _dicOfPreRequest.Add(ReportsName.OrderDetails, oOrderDetails); //new Orderdetail 
                _dicOfPreRequest.Add(ReportsName.TradeDetailsReport, oNewTradeDetails); //TradeDetails report 

                // The FO group, including derivative orders and trades, margin, currency limit and
                // CAH, is registered only when IsNewFOReport is set. Without it, responses for
                // those reports are ignored and their confirmations fail the lookup in
                // UpdateConfirmation and are logged.
                if (Constants.IsNewFOReport) //For FO
                {
                    _dicOfPreRequest.Add(ReportsName.NCFOOrderReport, oNFOrders); // FNP order Report 
                    _dicOfPreRequest.Add(ReportsName.NCFONetPositionRpt, oNFNetPostion); // FNO Position Report 
                    _dicOfPreRequest.Add(ReportsName.FOULWiseMarginRpt, oNFULWiseMargin);
                    _dicOfPreRequest.Add(ReportsName.FOMarginCalcRpt, oMXLimitstatement);
                    _dicOfPreRequest.Add(ReportsName.NCCurrencyLimitRpt, oNCCurrencyLimit);
                    _dicOfPreRequest.Add(ReportsName.NCFODerivativeOrderReport, oDerOrderDetails);
                    _dicOfPreRequest.Add(ReportsName.NCFODerivativeTradeReport, oNewDerTradeDetails);
                    _dicOfPreRequest.Add(ReportsName.CAH, oClientavailLimit);
                }
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in ProcessAddIntoHashtablePreRequest -> " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends the first pending report request.
        /// </summary>
        public void UpdateExchangeRequest()
        {
            try
            {
                bool isAnyToSend = true;
                // Locks the handler table for the whole scan, so two concurrent callers of this
                // method cannot both pick and send the same pending report.
                lock (_dicOfPreRequest)
                {
                    // Scans handlers in the dictionary's enumeration order and sends at most one
                    // request per call; the caller has to call again to move on to the next
                    // pending report.
                    foreach (var item in _dicOfPreRequest)
                    {
                        try
                        {
                            // Disabled reports are skipped entirely, and ComLimitReport is also
                            // skipped unless EnableReportPreDate is on, so it stays pending
                            // without being sent.
                            if (Constants.IsReportDisabled(item.Key))
                                continue;

                            if (item.Key == ReportsName.ComLimitReport && !Constants.EnableReportPreDate)
                                continue;

                            PreRequest report = _dicOfPreRequest[item.Key];
                            // Limit reports keep their pending state inside the shared handler,
                            // per report name. Every other report uses its isRequestDownloaded
                            // flag, where No means not yet requested and Yes means requested or
                            // not wanted.
                            bool isLimitReport = item.Key == ReportsName.LimitReport || item.Key == ReportsName.ComLimitReport;
                            bool isAnyPendingReq = isLimitReport
                                ? report.IsLimitReportRequestPending(item.Key) : report.isRequestDownloaded == ReportRequest.No;
                            if (isAnyPendingReq)
                            {
                                // The handler builds the request text. A null or empty result
                                // leaves the report marked pending, so the same report is tried
                                // again on the next call.
                                string strdata = report.PreRequestToServer(item.Key);
                                if (!string.IsNullOrEmpty(strdata))
                                {
                                    // Marking the report as requested before raising OnPreReqsend
                                    // means that even if a subscriber throws, the next call moves
                                    // on instead of resending this report.
                                    if (isLimitReport)
                                        report.SetLimitReportRequested(item.Key);
                                    else
                                        report.isRequestDownloaded = ReportRequest.Yes;

                                    if (OnPreReqsend != null)
                                        OnPreReqsend(strdata);

                                    isAnyToSend = false;
                                }
                                // The scan ends at the first pending report whether or not it
                                // produced text, so reports later in the order wait until that one
                                // is sent or stops being pending.
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure for one report is logged and the scan continues with the
                            // next entry instead of abandoning the call.
                            ReportErrorLog("Error in UpdateExchangeRequest -> " + ex.Message + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception es)
            {
                ReportErrorLog("Error in UpdateExchangeRequest -> " + es.Message + es.StackTrace);
            }
        }


        /// <summary>
        /// To Check the any report request remaining or not
        /// </summary>
        /// <returns></returns>
        public bool IsAnyReqPending()
        {
            if (_dicOfPreRequest.Any(item => !IsLimitReport(item.Key)
                                             && item.Value.isRequestDownloaded == ReportRequest.No
                                             && !Constants.IsReportDisabled(item.Key)))
            {
                return _dicOfPreRequest.Any(item => item.Value.IsLimitReportRequestPending());
            }
            return false;
        }

        /// <summary>
        /// True only for the two report names served by the shared limit statement handler.
        /// </summary>
        bool IsLimitReport(ReportsName reprtName)
        {
            if (reprtName == ReportsName.LimitReport || reprtName == ReportsName.ComLimitReport)
                return true;
            return false;
        }

        /// <summary>
        /// To verify that is report non auto
        /// </summary>
        /// <param name="reportsName"></param>
        /// <returns></returns>
        public static bool IsNotAutoReport(ReportsName reportsName)
        {
            // Returns true only for the nine report names listed below; every other name,
            // including any name not handled anywhere in this class, returns false.
            switch (reportsName)
            {
                case ReportsName.TrailingOrderDetails:
                case ReportsName.OrderDetails:
                case ReportsName.NCFOOptExePosRpt:
                case ReportsName.NCFORealisedPL:
                case ReportsName.TradeDetailsReport:
                case ReportsName.CAH:
                case ReportsName.NCFOUnRealisedPL:
                case ReportsName.NCFODerivativeOrderReport:
                case ReportsName.NCFODerivativeTradeReport:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Updates corresponsing  report on  arrival  each report packet.
        /// </summary>
        /// <param name="inData">Contains response packet.</param>
        public void UpdateReportResponce(String[] inData)
        {
            try
            {
                // Enum of report name requred for updation of table
               ReportsName reportName = ReportsName.None;
                // Report header conatins value of different header field packet.
                OrderReportHeader reportHeader = new OrderReportHeader(inData);

                // Only packets whose header message is L or H are matched to a report; any other
                // message, or a null one, leaves reportName at None and the packet is dropped
                // without an error.
                string message = reportHeader.Message;
                if (message != null && (message == "L" || message == "H"))
                {
                    // The normal request id map is tried first and the admin map is consulted only
                    // when that lookup gives None, so an id present in both resolves through
                    // oReqId.
                    var isConatinKey = oReqId.TryGetValue(reportHeader.RequestId, out reportName);
                    if (reportName == ReportsName.None)
                    {
                        var isAdminKey = oAdminReqId.TryGetValue(reportHeader.RequestId, out reportName);
                    }
                }

                if (reportName != ReportsName.None)
                {
                    PreRequest preRequest;
                    // A report with no registered handler, such as an FO report while
                    // IsNewFOReport is off, is skipped because TryGetValue leaves preRequest null;
                    // the handler itself parses and applies the whole packet.
                    var isReq = _dicOfPreRequest.TryGetValue(reportName, out preRequest);
                    if (preRequest != null)
                        preRequest.PreRexponceFromServer(inData, reportName);
                }
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in UpdateReportResponce -> " + ex.Message + " : " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Update the  confirmatin pakets
        /// </summary>
        /// <param name="inData"></param>
        public void UpdateConfirmation(String[] inData)
        {
            try
            {
                OrderReportHeader reportHeader = new OrderReportHeader(inData);
                // Enum.Parse accepts either a member name or a numeric string and throws for
                // anything else; that exception is caught below, logged, and the packet is
                // dropped.
                var confromationCode = (TradeRequestTranCode)Enum.Parse(typeof(TradeRequestTranCode), reportHeader.TransactionCode);
                // Maps each dynamic confirmation type to the report that absorbs it, e.g. a cash
                // trade confirmation updates the cash net position report and an FO trade
                // confirmation updates the FO net position report; any other code returns without
                // doing anything.
                switch (confromationCode)
                {
                    case TradeRequestTranCode.DynamicOrderConf:
                        _reportName = ReportsName.CashOrderReport;
                        break;

                    case TradeRequestTranCode.DynamicTradeConf:
                        _reportName = ReportsName.CashNetPositionReport;
                        break;

                    case TradeRequestTranCode.DynamicFOOrderConf:
                        _reportName = ReportsName.NCFOOrderReport;
                        break;

                    case TradeRequestTranCode.DynamicFOTradeConf:
                        _reportName = ReportsName.NCFONetPositionRpt;
                        break;

                    case TradeRequestTranCode.DynamicCurrencyLimitConf:
                        _reportName = ReportsName.NCCurrencyLimitRpt;
                        break;

                    case TradeRequestTranCode.DynamicDPSRConf:
                        _reportName = ReportsName.DpsrReport;
                        break;

                    case TradeRequestTranCode.DynamicUnsettledPosConf:
                        _reportName = ReportsName.UnsettledPositionReport;
                        break;

                    case TradeRequestTranCode.DynamicFOMarginConf:
                        _reportName = ReportsName.FOMarginCalcRpt;
                        break;

                    case TradeRequestTranCode.DynamicComLimitConf:
                        _reportName = ReportsName.ComLimitReport;
                        break;

                    case TradeRequestTranCode.DynamicLimitConf:
                        _reportName = ReportsName.LimitReport;
                        break;

                    case TradeRequestTranCode.DynamicULWiseMarginConf:
                        _reportName = ReportsName.FOULWiseMarginRpt;
                        break;
                    default:
                        return;
                }
                // The indexer throws KeyNotFoundException when the mapped report was not
                // registered, e.g. DynamicFOOrderConf with IsNewFOReport off, and that is logged
                // like any other failure. _reportName is an instance field, so it keeps the last
                // mapped report after the call.
                PreRequest preRequest = _dicOfPreRequest[_reportName];
                preRequest.ProcessUpdateReportFromConfirmationRep(inData, _reportName);
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in UpdateConfirmation -> " + ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// To set the request status from sent to for ready
        /// </summary>
        public void SetReportRequestStatus()
        {
            // Moves reports between request states: cash order, cash net position and DPSR become
            // requestable again, limit reports drop their requested marks, and every other report
            // is marked Yes so UpdateExchangeRequest passes over it.
            foreach (var item in _dicOfPreRequest)
            {
                try
                {
                    // Example: after this runs, the next UpdateExchangeRequest calls send only
                    // CashOrderReport, CashNetPositionReport, DpsrReport and any limit report the
                    // handler still reports as pending; UnsettledPositionReport waits until
                    // ResetReqDictionary sets it back to No.
                    if (item.Key == ReportsName.CashOrderReport || item.Key == ReportsName.CashNetPositionReport || item.Key == ReportsName.DpsrReport)
                    {
                        //to enable the request from rpt
                        item.Value.isRequestDownloaded = ReportRequest.No;
                    }
                    else
                    {
                        if (item.Key == ReportsName.LimitReport || item.Key == ReportsName.ComLimitReport)
                        {
                            item.Value.ClearLimitReportRequested(); //to reset is_Req_download
                        }
                        else
                        {
                            item.Value.isRequestDownloaded = ReportRequest.Yes; //to reset is_Req_download
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Each entry has its own try, so one failing handler is logged and the
                    // remaining entries are still set.
                    ReportErrorLog("Error in SetReportRequestStatus -> " + ex.Message + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Use to Update the cuurent price.
        /// </summary>
        /// <param name="tick">Contains bidding Tick value.</param>
        public void UpdateCurrentPrice(Tick tick)
        {
            try
            {
                // Routes the tick by exchange code: the cash exchange updates the cash net
                // position report, the FNO and commodity exchanges both update the FO net position
                // report, and any other code is ignored.
                switch (tick.ExchCode)
                {
                    case Constants.NCExchangeCode:
                        oNetposition.ProcessUpdatePriceValue(tick); // UPDATE Cash Position Report  on arrival tick packet.
                        break;
                    case Constants.FNOExchangeCode:
                    case Constants.CommodityExchangeCode:
                        oNFNetPostion.ProcessUpdatePriceValue(tick); // Update FNO Position Report  on arrival tick packet.
                        break;
                }
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in UpdateCurrentPrice -> " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        ///  To subscription or unsubscribe Scrip
        /// </summary>
        /// <param name="rprtName">Report Name </param>
        /// <param name="isSubscrib">Subscription or unscubscribe</param>
        public void ProcessSubscripUnSubscription(ReportsName rprtName, bool isSubscrib)
        {
            // Items are collected here and sent to OnScripReq in a single call at the end; nothing
            // is raised when the report has no rows or the name is not one of the three handled
            // below.
            var lstAll = new List<MarketWatchItem>();
            try
            {
                DataTable dt = null;
                switch (rprtName)
                {
                    case ReportsName.CashNetPositionReport:
                        {
                            // The cash table is copied under its own lock and the copy is walked
                            // without the lock, so row updates on other threads are not held up
                            // while items are built.
                            var dtCopy = oNetposition.dtNetTurnOverReport;
                            lock (dtCopy)
                            {
                                dt = oNetposition.dtNetTurnOverReport.Copy();
                            }
                            foreach (DataRow drNTurnOver in dt.Select())
                            {
                                try
                                {
                                    MarketWatchItem item = new MarketWatchItem();
                                    item.ExchangeCode = string.IsNullOrWhiteSpace(drNTurnOver[ColumnName.OrderNRNetTurnExchangeCode].ToString())
                                        ? drNTurnOver[ColumnName.OrderNPExchangeCode].ToString()
                                        : Resources.NEXG;
                                    item.ExchangeValue = item.ExchangeCode.ToExchangeValue();
                                    item.InstrumentIdentifier = drNTurnOver[ColumnName.OrderNRNetTurnExchangeCode].ToString();
                                    // InstrumentIdentifier and Token are read from the turnover
                                    // row; InstrumentIdentifier is also the key recorded in
                                    // dicSubscripedList.
                                    item.Token = drNTurnOver[ColumnName.NRNetTurnOverScripCode].ToString();
                                    if (item.InstrumentIdentifier != null)
                                    {
                                        // The ContainsKey guard keeps Dictionary.Add from throwing
                                        // when two rows share an identifier, so each identifier is
                                        // recorded once while every row still adds its own item to
                                        // lstAll.
                                        if (!dicSubscripedList.ContainsKey(item.InstrumentIdentifier))
                                        {
                                            dicSubscripedList.Add(item.InstrumentIdentifier, item.InstrumentIdentifier);
                                        }
                                    }
                                    lstAll.Add(item);
                                }
                                catch (Exception ex)
                                {
                                    // A bad row is logged and skipped; the other rows are still
                                    // collected and sent.
                                    ReportErrorLog("Error in ProcessSubscripUnSubscription ->: case ReportsName.CashNetPositionReport" + ex.Message + " : " + ex.StackTrace);
                                }
                            }
                            break;
                        }

                    case ReportsName.DpsrReport:
                        {
                            var dtCopy = oDPSR.dtDPSRReport;
                            lock (dtCopy)
                            {
                                // Same copy-then-walk pattern as the cash branch, using the DPSR
                                // table and its lock.
                                dt = oDPSR.dtDPSRReport.Copy();
                            }
                            foreach (DataRow drNetPosition in dt.Select())
                            {
                                try
                                {
                                    MarketWatchItem item = new MarketWatchItem();
                                    item.ExchangeCode = string.IsNullOrWhiteSpace(drNetPosition[ColumnName.DPSRScripCode].ToString())
                                        ? drNetPosition[ColumnName.OrderDpExchangeCode].ToString()
                                        : Resources.NEXG;
                                    item.ExchangeValue = item.ExchangeCode.ToExchangeValue();
                                    item.InstrumentIdentifier = drNetPosition[ColumnName.DPSRScripCode].ToString();
                                    // DPSR items use the scrip code as both identifier and token.
                                    item.Token = item.InstrumentIdentifier;
                                    if (item.InstrumentIdentifier != null)
                                    {
                                        if (!dicSubscripedList.ContainsKey(item.InstrumentIdentifier))
                                        {
                                            dicSubscripedList.Add(item.InstrumentIdentifier, item.InstrumentIdentifier);
                                        }
                                    }
                                    lstAll.Add(item);

                                    // For a dual-listed scrip whose item is on the NC exchange, a
                                    // second item for NEXG with the same identifier and token is
                                    // added, so both listings are subscribed. Its identifier is
                                    // already in dicSubscripedList from the first item, so only
                                    // lstAll grows.
                                    if (MarketWatchItem.IsDualListed(drNetPosition[ColumnName.DPSRScripCode].ToString()))
                                    {
                                        if (item.ExchangeCode == Resources.NC)
                                        {
                                            item = new MarketWatchItem();
                                            item.ExchangeCode = Resources.NEXG;
                                            item.ExchangeValue = item.ExchangeCode.ToExchangeValue();
                                            item.InstrumentIdentifier = drNetPosition[ColumnName.DPSRScripCode].ToString();
                                            item.Token = item.InstrumentIdentifier;

                                            if (item.InstrumentIdentifier != null)
                                            {
                                                if (!dicSubscripedList.ContainsKey(item.InstrumentIdentifier))
                                                {
                                                    dicSubscripedList.Add(item.InstrumentIdentifier, item.InstrumentIdentifier);
                                                }
                                            }
                                            lstAll.Add(item);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failing DPSR row, including its dual-listing twin, is
                                    // logged and the loop continues with the next row.
                                    ReportErrorLog("Error in ProcessSubscripUnSubscription ->: case ReportsName.DpsrReport" + ex.Message + " : " + ex.StackTrace);
                                }
                            }
                            break;
                        }

                    case ReportsName.NCFONetPositionRpt:
                        {
                            // Unlike the cash and DPSR branches, the FO table is walked while its
                            // lock is held, so other users of that lock wait until every item is
                            // built.
                            var dtCopy = oNFNetPostion.dtNFNetPostionReport;
                            lock (dtCopy)
                            {
                                foreach (DataRow drFoNetPosition in oNFNetPostion.dtNFNetPostionReport.Select())
                                {
                                    try
                                    {
                                        MarketWatchItem item = new MarketWatchItem();
                                        item.ExchangeCode = drFoNetPosition[ColumnName.OrderNFExchangeCode].ToString();
                                        item.ExchangeValue = drFoNetPosition[ColumnName.OrderNFExchangeCode].ToString().ToExchangeValue();
                                        item.Token = drFoNetPosition[ColumnName.NFPositionScripCode].ToString();
                                        // For FO rows the identifier comes from the product type
                                        // column and the token from the scrip code column; it is
                                        // recorded through AddOrUpdate rather than a guarded Add.
                                        item.InstrumentIdentifier = drFoNetPosition[ColumnName.NFPositionProductType].ToString();

                                        if (item.InstrumentIdentifier != null)
                                        {
                                            dicSubscripedList.AddOrUpdate(item.InstrumentIdentifier, item.InstrumentIdentifier);
                                        }
                                        lstAll.Add(item);
                                    }
                                    catch (Exception ex)
                                    {
                                        ReportErrorLog("Error in ProcessSubscripUnSubscription ->: case ReportsName.NCFONetPositionRpt" + ex.Message + " : " + ex.StackTrace);
                                    }
                                }
                            }
                            break;
                        }
                }

                if (lstAll.Count() > 0)
                {
                    // isSubscrib is passed through unchanged; either way this method only adds
                    // identifiers to dicSubscripedList and never removes them.
                    if (OnScripReq != null)
                        OnScripReq(lstAll, isSubscrib);
                }
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in ProcessSubscripUnSubscription -> " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        ///  To subscription or unsubscribe Scrip
        /// </summary>
        /// <param name="rprtName">Report Name </param>
        /// <param name="isSubscrib">Subscription or unscubscribe</param>
        /// <param name="marketwatchitem">Contain value of market watch item</param>
        public void ProcessSubscripUnSubscription(ReportsName rprtName, bool isSubscrib, MarketWatchItem marketwatchitem)
        {
            // Handles one given item for the same three reports; any other report name leaves
            // lstAll empty and nothing is sent.
            var lstAll = new List<MarketWatchItem>();
            try
            {
                switch (rprtName)
                {
                    case ReportsName.CashNetPositionReport:
                    case ReportsName.DpsrReport:
                    case ReportsName.NCFONetPositionRpt:

                        // Dispatcher.Invoke is synchronous, so lstAll is filled by the time the
                        // count check below runs. CurrentDispatcher is the dispatcher of the
                        // calling thread, so the lambda runs for that thread rather than a
                        // separate UI thread.
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                if (marketwatchitem.InstrumentIdentifier != null)
                                {
                                    if (!dicSubscripedList.ContainsKey(marketwatchitem.InstrumentIdentifier))
                                    {
                                        dicSubscripedList.Add(marketwatchitem.InstrumentIdentifier, marketwatchitem.InstrumentIdentifier);
                                    }
                                }
                                lstAll.Add(marketwatchitem);

                                // Only DPSR items get a dual-listing twin: an NC item whose
                                // identifier is dual listed gets a NEXG copy that carries the same
                                // identifier as its token.
                                if (rprtName == ReportsName.DpsrReport)
                                {
                                    if (marketwatchitem.ExchangeCode == Resources.NC)
                                    {
                                        if (MarketWatchItem.IsDualListed(marketwatchitem.InstrumentIdentifier))
                                        {
                                            MarketWatchItem item = new MarketWatchItem();
                                            item.ExchangeCode = Resources.NEXG;
                                            item.ExchangeValue = item.ExchangeCode.ToExchangeValue();
                                            item.Token = marketwatchitem.InstrumentIdentifier;
                                            item.InstrumentIdentifier = marketwatchitem.InstrumentIdentifier;

                                            if (item.InstrumentIdentifier != null)
                                            {
                                                if (!dicSubscripedList.ContainsKey(item.InstrumentIdentifier))
                                                {
                                                    dicSubscripedList.Add(item.InstrumentIdentifier, item.InstrumentIdentifier);
                                                }
                                            }
                                            lstAll.Add(item);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors inside the dispatched work are logged here, so the outer
                                // catch only sees failures of the dispatch itself or of the
                                // OnScripReq subscribers.
                                ReportErrorLog("Error in ProcessSubscripUnSubscription ->: case ReportsName.DpsrReport" + ex.Message + " : " + ex.StackTrace);
                            }
                        }));
                        break;
                }

                if (lstAll.Count() > 0)
                {
                    if (OnScripReq != null)
                        OnScripReq(lstAll, isSubscrib);
                }

            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in ProcessSubscripUnSubscription -> " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// To plot graph
        /// </summary>
        /// <param name="reportName">Name of the report we using to don's</param>
        public void GrapahHeadRequest(ReportsName reportName)
        {
            try
            {
                // Builds items from the chosen report's rows and raises OnGraphMarketPriceRequest
                // once with all of them; no event is raised when the list ends up empty or the
                // report name is not handled.
                var lstAll = new List<MarketWatchItem>();
                switch (reportName)
                {
                    case ReportsName.CashNetPositionReport:
                        {
                            // The row count check avoids taking the lock for an empty table.
                            if (oNetposition.dtNetPostionReport.Rows.Count != 0)
                            {
                                var dtCopy = oNetposition.dtNetPostionReport;
                                lock (dtCopy)
                                {
                                    // These branches walk the live table inside its lock rather
                                    // than a copy, so the lock is held for the whole loop.
                                    foreach (DataRow dr in oNetposition.dtNetPostionReport.Select())
                                    {
                                        try
                                        {
                                            MarketWatchItem item = new MarketWatchItem();
                                            item.ExchangeCode = dr[ColumnName.OrderNPExchangeCode].ToString();
                                            item.ExchangeValue = item.ExchangeCode.ToExchangeValue();
                                            item.Token = dr[ColumnName.NetPositionScripCode].ToString();
                                            if (item.InstrumentIdentifier == null)
                                            {
                                                continue;
                                            }
                                            if (!dicSubscripedList.ContainsKey(item.InstrumentIdentifier))
                                            {
                                                dicSubscripedList.Add(item.InstrumentIdentifier, item.InstrumentIdentifier);
                                            }
                                            lstAll.Add(item);
                                        }
                                        catch (Exception ex)
                                        {
                                            ReportErrorLog("Error in GrapahHeadRequest ->: case ReportsName.CashNetPositionReport" + ex.Message + " : " + ex.StackTrace);
                                        }
                                    }
                                }
                            }
                            break;
                        }

                    case ReportsName.DpsrReport:
                        {
                            if (oDPSR.dtDPSRReport.Rows.Count != 0)
                            {
                                var dtCopy = oDPSR.dtDPSRReport;
                                lock (dtCopy)
                                {
                                    foreach (DataRow dr in oDPSR.dtDPSRReport.Select())
                                    {
                                        try
                                        {
                                            MarketWatchItem item = new MarketWatchItem();
                                            item.ExchangeCode = dr[ColumnName.OrderDpExchangeCode].ToString();
                                            item.ExchangeValue = item.ExchangeCode.ToExchangeValue();
                                            item.Token = dr[ColumnName.DPSRScripCode].ToString();
                                            if (item.InstrumentIdentifier == null)
                                            {
                                                continue;
                                            }
                                            if (!dicSubscripedList.ContainsKey(item.InstrumentIdentifier))
                                            {
                                                dicSubscripedList.Add(item.InstrumentIdentifier, item.InstrumentIdentifier);
                                            }
                                            lstAll.Add(item);
                                        }
                                        catch (Exception ex)
                                        {
                                            ReportErrorLog("Error in GrapahHeadRequest ->: case ReportsName.DpsrReport" + ex.Message + " : " + ex.StackTrace);
                                        }
                                    }
                                }
                            }
                            break;
                        }

                    case ReportsName.NCFONetPositionRpt:
                        {
                            var dtCopy = oNFNetPostion.dtNFNetPostionReport;
                            lock (dtCopy)
                            {
                                foreach (DataRow dr in oNFNetPostion.dtNFNetPostionReport.Select())
                                {
                                    try
                                    {
                                        MarketWatchItem item = new MarketWatchItem();
                                        item.ExchangeCode = dr[ColumnName.OrderNFExchangeCode].ToString();
                                        item.ExchangeValue = dr[ColumnName.OrderNFExchangeCode].ToString().ToExchangeValue();
                                        item.Token = dr[ColumnName.NFPositionScripCode].ToString();
                                        // FO identifiers come from the product type column, as in
                                        // the subscription path, and tokens from the scrip code
                                        // column.
                                        item.InstrumentIdentifier = dr[ColumnName.NFPositionProductType].ToString();
                                        if (item.InstrumentIdentifier == null)
                                        {
                                            continue;
                                        }
                                        if (!dicSubscripedList.ContainsKey(item.InstrumentIdentifier))
                                        {
                                            dicSubscripedList.AddOrUpdate(item.InstrumentIdentifier, item.InstrumentIdentifier);
                                        }
                                        lstAll.Add(item);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A bad FO row is logged and the remaining rows are still
                                        // collected for the graph request.
                                        ReportErrorLog("Error in GrapahHeadRequest ->: case ReportsName.NCFONetPositionRpt" + ex.Message + " : " + ex.StackTrace);
                                    }
                                }
                            }
                            break;
                        }

                }

                if (lstAll.Count() > 0)
                {
                    if (OnGraphMarketPriceRequest != null)
                        OnGraphMarketPriceRequest(lstAll);
                }
            }
            catch (Exception es)
            {
                // Here the exception object itself is passed to GeneralEvents, not a formatted
                // message as in ReportErrorLog.
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, this, es);
            }
        }

        /// <summary>
        /// To plot graph
        /// </summary>
        /// <param name="reportName">Name of the report we using to don's</param>
        /// <param name="marketwatchitem">Marketwatchich we need to serch</param>
        public void GrapahHeadRequest(ReportsName reportName, MarketWatchItem marketwatchitem)
        {
            // The given item is passed through unchanged; a null InstrumentIdentifier returns
            // before anything is recorded or raised, since the identifier is the key kept in
            // dicSubscripedList.
            try
            {
                var lstAll = new List<MarketWatchItem>();
                switch (reportName)
                {
                    case ReportsName.CashNetPositionReport:
                    case ReportsName.DpsrReport:
                    case ReportsName.NCFONetPositionRpt:
                        {
                            if (oNetposition.dtNetPostionReport.Rows.Count != 0)
                            {
                                try
                                {
                                    if (marketwatchitem.InstrumentIdentifier == null)
                                    {
                                        return;
                                    }
                                    if (!dicSubscripedList.ContainsKey(marketwatchitem.InstrumentIdentifier))
                                    {
                                        dicSubscripedList.Add(marketwatchitem.InstrumentIdentifier, marketwatchitem.InstrumentIdentifier);
                                    }
                                    lstAll.Add(marketwatchitem);
                                }
                                catch (Exception ex)
                                {
                                    ReportErrorLog("Error in GrapahHeadRequest ->: case ReportsName.CashNetPositionReport/ReportsName.NCFONetPositionRpt" + ex.Message + " : " + ex.StackTrace);
                                }
                            }
                            break;
                        }
                }
                if (lstAll.Count() > 0)
                {
                    if (OnGraphMarketPriceRequest != null)
                        OnGraphMarketPriceRequest(lstAll);
                }
            }
            catch (Exception es)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, this, es);
            }
        }

        /// <summary>
        /// Use to Plot graph
        /// </summary>
        /// <param name="lis"></param>
        public void GraphMarketPrice(List<MarketWatchItem> lis)
        {
            // Precondition: lis must not be null, since Count() is called on it directly with no
            // try; an empty list raises nothing.
            if (lis.Count() > 0)
            {
                if (OnGraphMarketPriceRequest != null)
                    OnGraphMarketPriceRequest(lis);
            }
        }

        /// <summary>
        /// Fires if there is any update in trade or order
        /// </summary>
        /// <param name="p"></param>
        /// <param name="brush"></param>
        public void RaiseOnOrderTradeConfirmation(string p, BrushColor brush)
        {
            // Pass-through that lets other components raise OnOrderTradeConfirmation; nothing
            // happens without subscribers.
            if (OnOrderTradeConfirmation != null)
                OnOrderTradeConfirmation(p, brush);
        }
        /// <summary>
        /// To clear the report
        /// </summary>
        /// <param name="reportname">Name of the report</param>
        public void ClearCashReports(ReportsName reportname)
        {
            try
            {
                // Clears the stored data of one report; names not listed do nothing. Table-based
                // reports lose all rows, while the list-based holders keep every entry that the
                // filter for that case does not match.
                switch (reportname)
                {
                    case ReportsName.CashOrderReport:
                        var dt = oNCOrder.dtOrderReport;
                        // Only the main order table is cleared under its lock; the temp, basket
                        // and child tables after it are cleared without locking.
                        lock (dt) // Lock is used for concurrency
                        {
                            oNCOrder.dtOrderReport.Clear();
                        }
                        oNCOrder.dtOrderReportTemp.Clear();
                        oNCOrder.dtBktDetails.Clear();
                        oNCOrder.dtReportChild.Clear();
                        // The child temp table is the only cash order table checked for null
                        // before clearing.
                        if (oNCOrder.dtReportChildTemp != null)
                        {
                            oNCOrder.dtReportChildTemp.Clear();
                        }
                        break;

                    case ReportsName.TrailingOrderDetails:
                        oTrailDetails.dtTrlDetails.Clear();
                        break;

                    case ReportsName.TradeDetailsReport:
                        oNewTradeDetails.dtTradeDetail.Clear();
                        break;

                    case ReportsName.OrderDetails:
                        oOrderDetails.dtNewOrderDetails.Clear();
                        break;

                    case ReportsName.CashNetPositionReport:
                        // All three net position tables, turnover, temp and main, are cleared
                        // together so none of them keeps rows the others have dropped.
                        oNetposition.dtNetTurnOverReport.Clear();
                        oNetposition.dtNetPostionReportTemp.Clear();
                        oNetposition.dtNetPostionReport.Clear();
                        break;

                    case ReportsName.DpsrReport:
                        /*
                        This code to meet the requirement of DPSR and EMF
                        */
                        oDPSR.dtDPSRReport.Clear();
                        oDPSR.dtDPSRReportTemp.Clear();
                        // ObjRequestUtilityNew is this same singleton, so this prunes the
                        // instance's own EMF-to-DP list: clearing DPSR removes every entry whose
                        // type is not DPSR, the same filter the EMFToDPDetail case uses.
                        if (ObjRequestUtilityNew.emfToDPDetail != null && ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail != null)
                        {
                            ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.RemoveAll(x => x.EMFType != EMFType.DPSR);
                        }
                        break;

                    case ReportsName.UnsettledPositionReport:
                        oUnsettledPos.dtUnSettledPos.Clear();
                        break;

                    case ReportsName.IntradayLimitReport:
                        // Intraday limit clears both its summary and details tables, so the two
                        // stay consistent.
                        oNCIntradayLimit.dtIntradayLimit.Rows.Clear();
                        oNCIntradayLimit.dtIntradayLimitDetails.Rows.Clear();
                        break;

                    case ReportsName.LimitReport:
                        oLimitstatement.dtLimitReport.Clear();
                        break;
                    case ReportsName.NCFOOrderReport:
                        // The FO order report clears its main table and both child tables
                        // together.
                        oNFOrders.dtNFOrderReport.Clear();
                        oNFOrders.dtNFOrderReportChild.Clear();
                        oNFOrders.dtNFOrderReportChild_Single.Clear();
                        break;

                    case ReportsName.NCFONetPositionRpt:
                        oNFNetPostion.dtNFNetPostionReport.Clear();
                        break;
                    case ReportsName.FOMarginCalcRpt:
                        oMXLimitstatement.dtMXLimitStatement.Clear();
                        break;
                    case ReportsName.FOULWiseMarginRpt:
                        oNFULWiseMargin.dtNFULWiseMarginReport.Clear();
                        break;
                    case ReportsName.NCCurrencyLimitRpt:
                        oNCCurrencyLimit.dtNCCurLimitStatement.Clear();
                        break;
                    // For  full paket of FNO order
                    case ReportsName.NCFODerivativeOrderReport:
                        oDerOrderDetails.dtNFOrderDetail.Clear();
                        break;
                    //For full paket of FNO trade
                    case ReportsName.NCFODerivativeTradeReport:
                        oNewDerTradeDetails.dtNFTradeDetail.Clear();
                        break;
                    case ReportsName.Obiligation:
                        // Only obligation entries whose exchange type is DefaultExg, NC or NE are
                        // removed; entries of any other exchange type stay in the list.
                        cashOblig.lstObligation.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                        break;
                    case ReportsName.ShareError:
                        shareOblig.lstShareObligation.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                        break;
                    case ReportsName.SRDetails:
                        srDetail.lstSRDetail.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                        break;
                    case ReportsName.DPDetail:
                        dpDetail.LstDPDetail.RemoveAll(d => d.Exchange == Resources.DefaultExg || d.Exchange == Resources.NC || d.Exchange == "NE");
                        break;
                    case ReportsName.EMFDetail: //EMFDetail reportMaster DataTable structure same as DPSR
                        if (emfDetail != null && emfDetail.LstEMFDetail != null)
                            emfDetail.LstEMFDetail.RemoveAll(x => x.EMFType == EMFType.DPSR);
                        break;
                    case ReportsName.EMFToDPDetail:
                        if (emfToDPDetail != null && emfToDPDetail.LstEMFToDPDetail != null)
                            emfToDPDetail.LstEMFToDPDetail.RemoveAll(x => x.EMFType != EMFType.DPSR);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearCashReports", ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Raises the report completed notification.
        /// </summary>
        public void RaiseOnRepCompleted()
        {
            // Raises OnDpAlert subscribers with no arguments; nothing happens without subscribers.
            if (_onDpRefresh != null)
                _onDpRefresh();
        }

        /// <summary>
        /// Returns the exercise and assignment list held by ExcerciseReport whatever reportName is
        /// given; null is returned only when reading it throws.
        /// </summary>
        public object UpdateDataExcerciseAssign(ReportsName reportName)
        {
            try
            {

                return ExcerciseReport.lstExcerAssignReport;
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in UpdateDataExcerciseAssign -> " + ex.Message + " : " + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Returns the position analysis list held by PositionAnalysis whatever reportName is
        /// given; null is returned only when reading it throws.
        /// </summary>
        public object UpdateDataPositionAnalysis(ReportsName reportName)
        {
            try
            {

                return PositionAnalysis.lstPosAnalysisReport;
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in UpdateDataPositionAnalysis -> " + ex.Message + " : " + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// 
        /// to synchaornize the data table of grid.
        /// </summary>
        /// <param name="reportName"></param>
        public DataTable UpdateDataSource(ReportsName reportName)
        {
            // Each handled report hands back the table from its own GetReport.
            // TrailingOrderDetails, NCFOOptExePosRpt, NCFORealisedPL and any name not listed
            // return null, and so does any failure, so callers must handle null.
            try
            {
                switch (reportName)
                {
                    case ReportsName.CashOrderReport:
                        return oNCOrder.GetReport(reportName);

                    case ReportsName.UnsettledPositionReport:
                        return oUnsettledPos.GetReport(reportName);

                    case ReportsName.CashNetPositionReport:
                        return oNetposition.GetReport(reportName);

                    case ReportsName.DpsrReport:
                        return oDPSR.GetReport(reportName);

                    case ReportsName.OrderDetails:
                        return oOrderDetails.GetReport(reportName);

                    case ReportsName.LimitReport:
                        return oLimitstatement.GetReport(reportName);

                    case ReportsName.IntradayLimitReport:
                        return oNCIntradayLimit.GetReport(reportName);

                    case ReportsName.NCFONetPositionRpt:
                        return oNFNetPostion.GetReport(reportName);

                    case ReportsName.NCFOOrderReport:
                        return oNFOrders.GetReport(reportName);

                    case ReportsName.FOULWiseMarginRpt:
                        return oNFULWiseMargin.GetReport(reportName);
                    case ReportsName.NCCurrencyLimitRpt:
                        return oNCCurrencyLimit.GetReport(reportName);
                    case ReportsName.FOMarginCalcRpt:
                        return oMXLimitstatement.GetReport(reportName);

                    case ReportsName.NCFODerivativeOrderReport:
                        return oDerOrderDetails.GetReport(reportName);

                    case ReportsName.TrailingOrderDetails:
                    case ReportsName.NCFOOptExePosRpt:
                    case ReportsName.NCFORealisedPL:
                        break;
                    case ReportsName.NCFODerivativeTradeReport:
                        return oNewDerTradeDetails.GetReport(reportName);
                }
                return null;
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in UpdateDataSource -> " + ex.Message + " : " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Clears table of all request reports
        /// </summary>
        public void ClearRptDataTablesNew(ReportsName rptName)
        {
            try
            {
                // Resets both limit update flags and clears one report's tables through
                // ClearRptMasterTables; request flags and record counters are left as they are.
                isLimitUPdate = false;
                isLimitUPdateFno = false;

                this.ClearRptMasterTables(rptName);
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearRptDataTablesNew", ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears table of all request reports
        /// </summary>
        public void ClearRptDataTables()
        {
            try
            {
                // Clears every table and then resets all request flags, so the following
                // UpdateExchangeRequest calls request every enabled report again, one per call.
                isLimitUPdate = false;
                isLimitUPdateFno = false;
                ClearTables();
                ResetReqDictionary();
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearRptDataTablesNew", ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Empties every report table and prunes the obligation, SR, DP and EMF lists, leaving
        /// request flags and record counters alone. The whole body shares one try, so a failure
        /// part way leaves the later tables with their rows.
        /// </summary>
        void ClearTables()
        {
            try
            {
                // The cash order group, with the order, trade and trailing detail tables, is
                // cleared without the order table lock that ClearCashReports takes.
                oNCOrder.dtOrderReport.Clear();
                oNCOrder.dtReportChild.Clear();
                oNCOrder.dtOrderReportTemp.Clear();
                oOrderDetails.dtNewOrderDetails.Clear();
                oTrailDetails.dtTrlDetails.Clear();
                oNewTradeDetails.dtTradeDetail.Clear();
                oNCOrder.dtBktDetails.Clear();
                oNCOrder.dtReportChild.Clear();
                if (oNCOrder.dtReportChildTemp != null)
                {
                    oNCOrder.dtReportChildTemp.Clear();
                }

                // Cash net position, DPSR, limit, intraday limit and unsettled position tables are
                // cleared without null checks, since ObjectIntializer always creates their owners.
                oNetposition.dtNetTurnOverReport.Clear();
                oNetposition.dtNetPostionReportTemp.Clear();
                oNetposition.dtNetPostionReport.Clear();

                oDPSR.dtDPSRReport.Clear();
                oDPSR.dtDPSRReportTemp.Clear();

                oLimitstatement.dtLimitReport.Clear();

                oNCIntradayLimit.dtIntradayLimit.Rows.Clear();
                oNCIntradayLimit.dtIntradayLimitDetails.Rows.Clear();

                oUnsettledPos.dtUnSettledPos.Clear();

                // The cash-side lists lose only their DefaultExg, NC and NE entries, so entries
                // for other exchange types survive even a full clear.
                if (cashOblig != null)
                {
                    cashOblig.lstObligation.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                }
                if (shareOblig != null)
                {
                    shareOblig.lstShareObligation.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                }
                if (srDetail != null)
                {
                    srDetail.lstSRDetail.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                }
                 if(dpDetail != null)
                {
                    dpDetail.LstDPDetail.RemoveAll(d => d.Exchange == Resources.DefaultExg || d.Exchange == Resources.NC || d.Exchange == "NE");

                }
                // Each FO object and table is null-checked on its own, so one missing FO table
                // does not end the clear early.
                if (oNFOrders != null && oNFOrders.dtNFOrderReport != null)
                {
                    oNFOrders.dtNFOrderReport.Clear();
                }
                if (oNFOrders != null && oNFOrders.dtNFOrderReportChild != null)
                {
                    oNFOrders.dtNFOrderReportChild.Clear();
                }
                if (oNFOrders != null && oNFOrders.dtNFOrderReportChild_Single != null)
                {
                    oNFOrders.dtNFOrderReportChild_Single.Clear();
                }
                if (oNFNetPostion != null && oNFNetPostion.dtNFNetPostionReport != null)
                {
                    oNFNetPostion.dtNFNetPostionReport.Rows.Clear();
                }
                if (oMXLimitstatement != null && oMXLimitstatement.dtMXLimitStatement != null)
                {
                    oMXLimitstatement.dtMXLimitStatement.Rows.Clear();
                }
                if (oNFULWiseMargin != null && oNFULWiseMargin.dtNFULWiseMarginReport != null)
                {
                    oNFULWiseMargin.dtNFULWiseMarginReport.Rows.Clear();
                }
                if (oNCCurrencyLimit != null && oNCCurrencyLimit.dtNCCurLimitStatement != null)
                {
                    oNCCurrencyLimit.dtNCCurLimitStatement.Rows.Clear();
                }
                if (oDerOrderDetails != null && oDerOrderDetails.dtNFOrderDetail != null)
                {
                    oDerOrderDetails.dtNFOrderDetail.Clear();
                }
                if (oNewDerTradeDetails != null && oNewDerTradeDetails.dtNFTradeDetail != null)
                {
                    oNewDerTradeDetails.dtNFTradeDetail.Clear();
                }

                // Both EMF lists keep only their DPSR-type entries here.
                if (emfDetail != null && emfDetail.LstEMFDetail != null)
                    emfDetail.LstEMFDetail.RemoveAll(x => x.EMFType != EMFType.DPSR);

                if (emfToDPDetail != null && emfToDPDetail.LstEMFToDPDetail != null)
                    emfToDPDetail.LstEMFToDPDetail.RemoveAll(x => x.EMFType != EMFType.DPSR);
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearTables", ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Zeroes the running record counts of every report that has one; the FO counters are
        /// null-guarded, the cash ones are not.
        /// </summary>
        void ClearAllOlderData()
        {
            try
            {
                oNCOrder.totalCrntRecdCountNCOrder = 0;
                oNetposition.totalCrntRecdCountNCNet = 0;
                oDPSR.totalCrntRecdCountNCDpsr = 0;
                oLimitstatement.totalCrntRecdCountNCLmt = 0;
                // The limit statement keeps two counters, one for NC and one for EMF limits, and
                // both are reset.
                oLimitstatement.totalCrntRecdCountNCEMFLmt = 0;
                oUnsettledPos.totalCrntRecdCountNCUnset = 0;
                oNCIntradayLimit.totalCrntRecdCountNCIntrLmt = 0;
                if (oNFNetPostion != null)
                    oNFNetPostion.totalCrntRecdCountNFNet = 0;
                if (oNFOrders != null)
                    oNFOrders.totalCrntRecdCountNFOrder = 0;
                if (oMXLimitstatement != null)
                    oMXLimitstatement.totalCrntRecdCountComLmt = 0;
                if (oNCCurrencyLimit != null)
                    oNCCurrencyLimit.totalCrntRecdCountNCCurrLmt = 0;
                if (oNFULWiseMargin != null)
                    oNFULWiseMargin.totalCrntRecdCountNFUlwise = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearAllOlderData", ex.Message + " : " + ex.StackTrace);
            }
        }

        public void ClearAllData_Counter()
        {
            // Counters first, then tables; request flags are not reset here, unlike
            // ClearRptDataTables.
            ClearAllOlderData();
            ClearTables();
        }
        /// <summary>
        /// to clear the request status
        /// </summary>
        public void ResetReqDictionary()
        {
            try
            {
                // Marks every registered report as not downloaded, so UpdateExchangeRequest will
                // request each enabled one again, one per call.
                foreach (var item in _dicOfPreRequest)
                {
                    // Setting a property on a value object does not change the dictionary itself,
                    // so doing it inside the foreach does not break the enumeration.
                    _dicOfPreRequest[item.Key].isRequestDownloaded = ReportRequest.No;
                    // Limit reports also drop their per-name requested marks; both names point to
                    // the same oLimitstatement, so that handler is reached twice in one pass.
                    if (item.Key == ReportsName.LimitReport || item.Key == ReportsName.ComLimitReport)
                    {
                        item.Value.ClearLimitReportRequested(); //to reset is_Req_download
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in method ResetReqDictionary", ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// To clear the order or trade report page on disconnection
        /// </summary>
        /// <param name="orderId"></param>
        public void ClearRptDetailsOnDiscon(string orderId)
        {
            // Removes the given order's rows from all five detail tables, cash and FO, regardless
            // of which report is open.
            try
            {
                //to clear noremal order and trade details page
                if (oOrderDetails.dtNewOrderDetails.Columns.Count > 0)
                {
                    // Select with a column name the table lacks throws, so a table with no columns
                    // yet or without the order id column is skipped instead.
                    if (oOrderDetails.dtNewOrderDetails.Columns[ColumnName.OrderNorOrderId] != null)
                    {
                        var drs = oOrderDetails.dtNewOrderDetails.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                        foreach (var dr in drs)
                        {
                            // DataRow.Delete removes a row still in the Added state at once and
                            // otherwise marks it Deleted until changes are accepted; deleting
                            // inside foreach is allowed because drs is an array separate from the
                            // table.
                            dr.Delete();
                        }
                    }
                }

                if (oNewTradeDetails.dtTradeDetail.Columns.Count > 0)
                {
                    if (oNewTradeDetails.dtTradeDetail.Columns[ColumnName.OrderNorOrderId] != null)
                    {
                        var drs = oNewTradeDetails.dtTradeDetail.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                        foreach (var dr in drs)
                        {
                            dr.Delete();
                        }
                    }
                }

                if (oTrailDetails.dtTrlDetails.Columns.Count > 0)
                {
                    if (oTrailDetails.dtTrlDetails.Columns[ColumnName.OrderNorOrderId] != null)
                    {
                        var drs = oTrailDetails.dtTrlDetails.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                        foreach (var dr in drs)
                        {
                            dr.Delete();
                        }
                    }
                }

                //To clear fno order and trdee details page

                if (oDerOrderDetails.dtNFOrderDetail.Columns.Count > 0)
                {
                    if (oDerOrderDetails.dtNFOrderDetail.Columns[ColumnName.OrderNorOrderId] != null)
                    {
                        // The FO order and trade detail tables use the same order id column name
                        // as the cash detail tables.
                        var drs = oDerOrderDetails.dtNFOrderDetail.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                        foreach (var dr in drs)
                        {
                            dr.Delete();
                        }
                    }
                }

                if (oNewDerTradeDetails.dtNFTradeDetail.Columns.Count > 0)
                {
                    if (oNewDerTradeDetails.dtNFTradeDetail.Columns[ColumnName.OrderNorOrderId] != null)
                    {
                        var drs = oNewDerTradeDetails.dtNFTradeDetail.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                        foreach (var dr in drs)
                        {
                            dr.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearRptDetailsOnDiscon method", ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// To clear the order or trade report page 
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="report"></param>
        public void ClearRptDetails(ReportsName report, string orderId)
        {
            try
            {
                // Same deletion as ClearRptDetailsOnDiscon but limited to the table of the named
                // report; any other report name does nothing.
                switch (report)
                {
                    //To clear normal order and trade details page
                    case ReportsName.OrderDetails:
                        if (oOrderDetails.dtNewOrderDetails.Columns.Count > 0)
                        {
                            if (oOrderDetails.dtNewOrderDetails.Columns[ColumnName.OrderNorOrderId] != null)
                            {
                                var drs = oOrderDetails.dtNewOrderDetails.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                                foreach (var dr in drs)
                                {
                                    dr.Delete();
                                }
                            }
                        }
                        break;
                    case ReportsName.TradeDetailsReport:
                        if (oNewTradeDetails.dtTradeDetail.Columns.Count > 0)
                        {
                            if (oNewTradeDetails.dtTradeDetail.Columns[ColumnName.OrderNorOrderId] != null)
                            {
                                var drs = oNewTradeDetails.dtTradeDetail.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                                foreach (var dr in drs)
                                {
                                    dr.Delete();
                                }
                            }
                        }
                        break;
                    case ReportsName.TrailingOrderDetails:
                        if (oTrailDetails.dtTrlDetails.Columns.Count > 0)
                        {
                            if (oTrailDetails.dtTrlDetails.Columns[ColumnName.OrderNorOrderId] != null)
                            {
                                var drs = oTrailDetails.dtTrlDetails.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                                foreach (var dr in drs)
                                {
                                    dr.Delete();
                                }
                            }
                        }
                        break;

                    //To clear fno order and trdee details page

                    case ReportsName.NCFODerivativeOrderReport:
                        if (oDerOrderDetails.dtNFOrderDetail.Columns.Count > 0)
                        {
                            if (oDerOrderDetails.dtNFOrderDetail.Columns[ColumnName.OrderNorOrderId] != null)
                            {
                                var drs = oDerOrderDetails.dtNFOrderDetail.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                                foreach (var dr in drs)
                                {
                                    dr.Delete();
                                }
                            }
                        }
                        break;
                    case ReportsName.NCFODerivativeTradeReport:
                        if (oNewDerTradeDetails.dtNFTradeDetail.Columns.Count > 0)
                        {
                            if (oNewDerTradeDetails.dtNFTradeDetail.Columns[ColumnName.OrderNorOrderId] != null)
                            {
                                var drs = oNewDerTradeDetails.dtNFTradeDetail.Select(ColumnName.OrderNorOrderId + "='" + orderId + "'");
                                foreach (var dr in drs)
                                {
                                    dr.Delete();
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearRptDetails method", ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// To clear the order or trade report
        /// </summary>
        /// <param name="reporttype"></param>
        public void ClearRptMasterTables(ReportsName reporttype)
        {
            try
            {
                // Clearing CashOrderReport also empties the order details, trailing details and
                // trade details tables, since they are cleared with the cash order group; every
                // other name clears only its own data.
                switch (reporttype)
                {
                    case ReportsName.CashOrderReport:
                        oNCOrder.dtOrderReport.Clear();
                        oNCOrder.dtReportChild.Clear();
                        oNCOrder.dtOrderReportTemp.Clear();
                        oOrderDetails.dtNewOrderDetails.Clear();
                        oTrailDetails.dtTrlDetails.Clear();
                        oNewTradeDetails.dtTradeDetail.Clear();
                        oNCOrder.dtBktDetails.Clear();
                        oNCOrder.dtReportChild.Clear();
                        if (oNCOrder.dtReportChildTemp != null)
                        {
                            oNCOrder.dtReportChildTemp.Clear();
                        }
                        break;
                    case ReportsName.CashNetPositionReport:
                        oNetposition.dtNetTurnOverReport.Clear();
                        oNetposition.dtNetPostionReportTemp.Clear();
                        oNetposition.dtNetPostionReport.Clear();
                        break;
                    case ReportsName.DpsrReport:
                        oDPSR.dtDPSRReport.Clear();
                        oDPSR.dtDPSRReportTemp.Clear();

                        // Same EMF-to-DP pruning as in ClearCashReports: only DPSR-type entries
                        // are kept.
                        if (ObjRequestUtilityNew.emfToDPDetail != null && ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail != null)
                        {
                            ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.RemoveAll(x => x.EMFType != EMFType.DPSR);
                        }
                        break;
                    case ReportsName.UnsettledPositionReport:
                        oUnsettledPos.dtUnSettledPos.Clear();
                        break;
                    case ReportsName.IntradayLimitReport:
                        oNCIntradayLimit.dtIntradayLimit.Rows.Clear();
                        oNCIntradayLimit.dtIntradayLimitDetails.Rows.Clear();
                        break;
                    case ReportsName.LimitReport:
                        oLimitstatement.dtLimitReport.Clear();
                        break;
                    case ReportsName.NCFONetPositionRpt:
                        // FO tables are null-guarded here, so clearing a report whose object or
                        // table was never created does nothing rather than failing.
                        if (oNFNetPostion != null && oNFNetPostion.dtNFNetPostionReport != null)
                        {
                            oNFNetPostion.dtNFNetPostionReport.Clear();
                        }
                        break;
                    case ReportsName.NCFOOrderReport:
                        if (oNFOrders != null && oNFOrders.dtNFOrderReport != null)
                        {
                            oNFOrders.dtNFOrderReport.Clear();
                        }
                        if (oNFOrders != null && oNFOrders.dtNFOrderReportChild != null)
                        {
                            oNFOrders.dtNFOrderReportChild.Clear();
                        }
                        if (oNFOrders != null && oNFOrders.dtNFOrderReportChild_Single != null)
                        {
                            oNFOrders.dtNFOrderReportChild_Single.Clear();
                        }
                        break;
                    case ReportsName.FOMarginCalcRpt:
                        if (oMXLimitstatement != null && oMXLimitstatement.dtMXLimitStatement != null)
                        {
                            oMXLimitstatement.dtMXLimitStatement.Clear();
                        }
                        break;
                    case ReportsName.NCFODerivativeOrderReport:
                        if (oDerOrderDetails != null && oDerOrderDetails.dtNFOrderDetail != null)
                        {
                            oDerOrderDetails.dtNFOrderDetail.Clear();
                        }
                        break;
                    case ReportsName.NCFODerivativeTradeReport:
                        if (oNewDerTradeDetails != null && oNewDerTradeDetails.dtNFTradeDetail != null)
                        {
                            oNewDerTradeDetails.dtNFTradeDetail.Clear();
                        }
                        break;
                    case ReportsName.Obiligation:
                        if (cashOblig != null)
                        {
                            // Obligation, share, SR and DP lists remove only DefaultExg, NC and NE
                            // entries, the same filter used by ClearTables.
                            cashOblig.lstObligation.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                        }
                        break;
                    case ReportsName.ShareError:
                        if (shareOblig != null)
                        {
                            shareOblig.lstShareObligation.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                        }
                        break;
                    case ReportsName.SRDetails:
                        if (srDetail != null)
                        {
                            srDetail.lstSRDetail.RemoveAll(d => d.ExchangeType == Resources.DefaultExg || d.ExchangeType == Resources.NC || d.ExchangeType == "NE");
                        }
                        break;
                    case ReportsName.DPDetail:
                        if (dpDetail != null)
                        {
                            dpDetail.LstDPDetail.RemoveAll(d => d.Exchange == Resources.DefaultExg || d.Exchange == Resources.NC || d.Exchange == "NE");
                        }
                        break;
                    case ReportsName.EMFDetail:
                        // Here the EMF detail list loses only its DPSR-type entries.
                        if (emfDetail != null && emfDetail.LstEMFDetail != null)
                            emfDetail.LstEMFDetail.RemoveAll(x => x.EMFType == EMFType.DPSR);
                        break;
                    case ReportsName.EMFToDPDetail:
                        if (emfToDPDetail != null && emfToDPDetail.LstEMFToDPDetail != null)
                            emfToDPDetail.LstEMFToDPDetail.RemoveAll(x => x.EMFType != EMFType.DPSR);
                        break;
                    case ReportsName.FOULWiseMarginRpt:
                        if (oNFULWiseMargin != null && oNFULWiseMargin.dtNFULWiseMarginReport != null)
                        {
                            oNFULWiseMargin.dtNFULWiseMarginReport.Rows.Clear();
                        }
                        break;
                    case ReportsName.NCCurrencyLimitRpt:
                        if (oNCCurrencyLimit != null && oNCCurrencyLimit.dtNCCurLimitStatement != null)
                        {
                            oNCCurrencyLimit.dtNCCurLimitStatement.Rows.Clear();
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearRptMasterTables method", ex.Message + " : " + ex.StackTrace);
            }

        }

        public void ClearTotalRecordsCounter(ReportsName report)
        {
            try
            {
                // Zeroes the running record count of one report so its next download counts from
                // zero; names without a counter, such as OrderDetails, are ignored.
                switch (report)
                {
                    case ReportsName.CashOrderReport:
                        oNCOrder.totalCrntRecdCountNCOrder = 0;
                        break;
                    case ReportsName.CashNetPositionReport:
                        oNetposition.totalCrntRecdCountNCNet = 0;
                        break;
                    case ReportsName.DpsrReport:
                    // EMFToDPDetail shares the DPSR counter, so resetting either one resets the
                    // other.
                    case ReportsName.EMFToDPDetail:
                        oDPSR.totalCrntRecdCountNCDpsr = 0;
                        break;
                    case ReportsName.LimitReport:
                        // LimitReport resets both the NC and the EMF limit counters held by
                        // oLimitstatement.
                        oLimitstatement.totalCrntRecdCountNCLmt = 0;
                        oLimitstatement.totalCrntRecdCountNCEMFLmt = 0;
                        break;
                    case ReportsName.UnsettledPositionReport:
                        oUnsettledPos.totalCrntRecdCountNCUnset = 0;
                        break;
                    case ReportsName.IntradayLimitReport:
                        oNCIntradayLimit.totalCrntRecdCountNCIntrLmt = 0;
                        break;
                    case ReportsName.NCFONetPositionRpt:
                        oNFNetPostion.totalCrntRecdCountNFNet = 0;
                        break;
                    case ReportsName.NCFOOrderReport:
                        oNFOrders.totalCrntRecdCountNFOrder = 0;
                        break;
                    case ReportsName.FOMarginCalcRpt:
                        oMXLimitstatement.totalCrntRecdCountComLmt = 0;
                        break;
                    case ReportsName.NCCurrencyLimitRpt:
                        oNCCurrencyLimit.totalCrntRecdCountNCCurrLmt = 0;
                        break;
                    case ReportsName.FOULWiseMarginRpt:
                        oNFULWiseMargin.totalCrntRecdCountNFUlwise = 0;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ClearTotalRecordsCounter method", ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Use to add the some of the reports  in dictionary Which which will check the reports downloaded or not 
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="rptStatus"></param>
        public void AddReportRequest(ReportsName reportName, ReportStatus rptStatus)
        {
            // Records the latest status for the report name; GetReportRequest reads it back.
            _dicOfReportRequest.AddOrUpdate(reportName, rptStatus);
        }

        /// <summary>
        /// Get report request status
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public ReportStatus GetReportRequest(ReportsName reportName)
        {
            if (_dicOfReportRequest.ContainsKey(reportName))
                return _dicOfReportRequest[reportName];

            // A report never recorded through AddReportRequest reads as NotSent.
            return ReportStatus.NotSent;
        }

        public string GetAvailableLmt(SegmentType segType)
        {
            try
            {
                // Looks up the total row of the limit table for the segment and returns one of its
                // values as text; NC and NCEMF both read the cash limit table.
                DataRow[] rows = null;
                switch (segType)
                {
                    case SegmentType.NC:
                    case SegmentType.NCEMF:
                        rows = oLimitstatement.dtLimitReport.Select(ColumnName.LimtsTotal + " = '" + Resources.LimitHeader + "'");
                        break;
                    case SegmentType.NCCOM:
                        rows = oMXLimitstatement.dtMXLimitStatement.Select(ColumnName.LimitsResponseHeader + " = 'Total'");
                        break;
                    case SegmentType.NCCUR:
                        rows = oNCCurrencyLimit.dtNCCurLimitStatement.Select(ColumnName.MarginRpt_SegName + " = 'TOTAL'");
                        break;

                }
                // rows stays null only for a segment not in the switch. When the table has no
                // matching total row, rows is empty and rows[0] throws; the catch turns that into
                // N.A as well.
                if (rows == null)
                {
                    return "N.A";
                }
                // Column index 1 of the first matching row, converted with ToString, so a DBNull
                // value comes back as an empty string.
                return rows[0][1].ToString();
            }
            catch (Exception ex)
            {
                ReportErrorLog("Error in GetAvailableLmt -> " + ex);
                return "N.A";
            }
        }
        /// <summary>
        /// To get new columns which not automatically downloaded by server
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public string[] GetNewColumns(ReportsName reportName)
        {
            // Returns the stored array itself, so a caller that changes an element changes it for
            // every later caller; unknown reports get a new empty array each time.
            if (dicOfColumn.ContainsKey(reportName))
            {
                return dicOfColumn[reportName];
            }
            return new string[0];
        }

        public void ProcessOrderDetails(string OrderId)
        {
            // Removes the order's rows from the order details table at once with Rows.Remove,
            // unlike ClearRptDetails, which marks rows with Delete.
            try
            {
                if (oOrderDetails.dtNewOrderDetails.Rows.Count != 0)
                {
                    // Select returns a separate array, so removing rows from the table while
                    // iterating that array does not break the loop.
                    foreach (DataRow dr in oOrderDetails.dtNewOrderDetails.Select(ColumnName.OrderNorOrderId + "='" + OrderId + "'"))
                    {
                        oOrderDetails.dtNewOrderDetails.Rows.Remove(dr);
                    }
                }
            }
            catch (Exception ec)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ProcessOrderDetails", ec.Message + " : " + ec.StackTrace);
            }
        }

        public void ProcessOrderDetails(string OrderId, ReportsName rptName)
        {
            try
            {
                // Per-report version of the same immediate removal for the five detail tables; any
                // other name does nothing.
                switch (rptName)
                {
                    //To clear normal order and trade details page
                    case ReportsName.OrderDetails:
                        if (oOrderDetails.dtNewOrderDetails.Rows.Count != 0)
                        {
                            foreach (DataRow dr in oOrderDetails.dtNewOrderDetails.Select(ColumnName.OrderNorOrderId + "='" + OrderId + "'"))
                            {
                                oOrderDetails.dtNewOrderDetails.Rows.Remove(dr);
                            }
                        }
                        break;
                    case ReportsName.TradeDetailsReport:
                        if (oNewTradeDetails.dtTradeDetail.Rows.Count != 0)
                        {
                            foreach (DataRow dr in oNewTradeDetails.dtTradeDetail.Select(ColumnName.OrderNorOrderId + "='" + OrderId + "'"))
                            {
                                oNewTradeDetails.dtTradeDetail.Rows.Remove(dr);
                            }
                        }
                        break;
                    case ReportsName.TrailingOrderDetails:
                        if (oTrailDetails.dtTrlDetails.Rows.Count != 0)
                        {
                            foreach (DataRow dr in oTrailDetails.dtTrlDetails.Select(ColumnName.OrderNorOrderId + "='" + OrderId + "'"))
                            {
                                oTrailDetails.dtTrlDetails.Rows.Remove(dr);
                            }
                        }
                        break;

                    //To clear fno order and trdee details page
                    case ReportsName.NCFODerivativeOrderReport:
                        if (oDerOrderDetails.dtNFOrderDetail.Rows.Count != 0)
                        {
                            foreach (DataRow dr in oDerOrderDetails.dtNFOrderDetail.Select(ColumnName.OrderNorOrderId + "='" + OrderId + "'"))
                            {
                                oDerOrderDetails.dtNFOrderDetail.Rows.Remove(dr);
                            }
                        }
                        break;
                    case ReportsName.NCFODerivativeTradeReport:
                        if (oNewDerTradeDetails.dtNFTradeDetail.Rows.Count != 0)
                        {
                            foreach (DataRow dr in oNewDerTradeDetails.dtNFTradeDetail.Select(ColumnName.OrderNorOrderId + "='" + OrderId + "'"))
                            {
                                oNewDerTradeDetails.dtNFTradeDetail.Rows.Remove(dr);
                            }
                        }
                        break;
                }
            }
            catch (Exception ec)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ProcessOrderDetails", ec.Message + " : " + ec.StackTrace);
            }
        }

        public void AddNewDataRow(ReportsName rptName, DataRow dr)
        {
            try
            {
                // For any of the three detail report names, copies the row's values into the cash
                // order report table. Values are matched to columns by position, so the source row
                // must follow the order table's column layout; extra values throw and are logged.
                switch (rptName)
                {
                    case ReportsName.OrderDetails:
                    case ReportsName.TradeDetailsReport:
                    case ReportsName.TrailingOrderDetails:
                        // Adding ItemArray creates a new row instead of adding dr itself, which
                        // would throw if dr already belongs to another table.
                        oNCOrder.dtOrderReport.Rows.Add(dr.ItemArray);
                        break;
                }
            }
            catch (Exception ec)
            {
                GeneralEvents.RaiseOnGeneralMessage(GeneralEvents.Reference, "Error in ProcessOrderDetails", ec.Message + " : " + ec.StackTrace);
            }
        }

        /// <summary>
        /// To get BTP data for sqoff trades.
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="scripName"></param>
        /// <returns></returns>
        public DataRow[] GetBTPSqOffData(string exchange, string scripName)
        {
            // Returns cash orders whose order type equals Resources.SqOff, whose exchange matches,
            // whose scrip name contains scripName and whose status id is 8; the filter is built as
            // DataTable expression text.
            return oNCOrder.dtOrderReport.Select(ColumnName.OrderNorOrderType + "='" + Resources.SqOff + "'" + "AND " +
                                               ColumnName.OrderNorExchange + "='" + exchange + "'" + "AND " +
                                               ColumnName.OrderNorScripName + " Like '%" + scripName + "%'" + "AND " +
                                               ColumnName.OrderNorStatusId + "='8'");
        }

        public DataRow[] GetChildData(string coverOrderId)
        {
            // Child rows are matched on cover order id in the child temp table.
            return oNCOrder.dtReportChildTemp.Select(ColumnName.OrderNorCoverOrderId + "='" + coverOrderId + "'");
        }

        public DataRow[] GetData(string columnName, string value)
        {
            // Plain equality filter on any column of the cash order table; columnName must exist
            // in that table or Select throws, and the value is compared as quoted text.
            return oNCOrder.dtOrderReport.Select(columnName + "='" + value + "'");
        }

        #endregion
    }
}
