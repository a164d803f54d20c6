using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    using Pelralix.MCastRawSocket;
    using Pelralix.TradeTiger.ScripMasterDownloader;
    using Pelralix.TradeTiger.AddScrip;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.MFAddScrip;
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.AddStgyScrip;
    using Pelralix.TradeTiger.AlertToTrade;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Downloader;
    using Global;
    using Chart;
    using GraphSettings;
    using Ignite.ViewModel;
    using Ignite;
    using Ignite.View;
    using IgniteScanner;
    using Pelralix.TradeTiger.Login;
    using MarketWatch;
    using MarketDepth;
    using MFMarketWatch;
    using MFOrderReport;
    using NewsandEventsNew;
    using Indices;
    using RelativeStrength;
    using OrderReport;
    using OptionChain;
    using OptionCalculator;
    using Order;
    using PriceAlert;
    using ReportServices;
    using Research.Controls;
    using Research;
    using TradeTigerLayer;
    using SpanCalculator;
    using StockBoard;
    using StrategySetting;
    using TradeHunter;
    using SheruAmibroker;
    using Tools;
    using UserSettings;
    using XltOption;
    using Ticker;
    using ExchangeIndices;
    using CustomerInfo;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    /// <summary> TradeTiger main class </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The main window is created when the field is initialised, before the constructor body
        /// runs.
        /// </summary>
        private Window TradeTigerMainForm = new Window();
        public Ignite.IgniteCallGenerate IgnCallGenerate;
        public Ignite.IgniteCallGenerate XltCallGenerate;
        /// <summary>
        /// This starts as true.
        /// </summary>
        public bool IsValidFSDisconnection = true;
        private McRawSocketClient _objTouchSocket = new McRawSocketClient();
        private McRawSocketClient _objXchangeTouchLineSocket = new McRawSocketClient();
        public List<string> MarketWatchScripSubscriptionList = new List<string>();
        /// <summary>
        /// This starts as true.
        /// </summary>
        public bool isCancel = true;
        private bool IsInitalized;

        /// <summary>
        /// Ignite call watch, reachable from anywhere
        /// </summary>
        public IgniteCallWatch igniteCallWatch;
        public IgniteCallWatch xltPicks;
        public IgniteCallsVM igniteCallsVM;
        public IgniteCallsVM xltpicksCallsVM;
        public IgniteCallPerformsVM igniteCallPerformsVM;
        public IgniteCallPerformsVM xltCallPerformsVM;
        private TradingServerExchanges _objTradingServerExchange;
        private MFHideUnHideControl mfMarketWatchHideUnHideControl;
        private AdvanceMarketSummary advanceMarketSummaryControl;
        private ScannerConditionDetWnd igniteScannerConditionDetWnd;
        public Ignite.View.CallLog UCXltCallLog;
        public XltCallLogVM callLogVM;
        private MentorReport _mentorRptWindow;

        public XltOptionCalls xltoptCalls;
        public Management_Dashboard mgtDashBoard;
        public OptionCallGeneration xltoptCallGenerate;
        public XltOptCallGenerationVM xltoptCallGenerateVM;
        /// <summary>
        /// TradeHunter Calls
        /// </summary>
        public TradeHunterCalls tradehunterCalls;
        public TradeHunterCalls tradehunterPerformance;
        /// <summary>
        /// TradeHunter LevelWatch
        /// </summary>
        public LevelWatch tradehunterLevelWatch;
        public CeveatScanner thCeveatScanner;
        public DATRScanner thDatrScanner;
        public RohitScanner RohitScanner;
        private CustomerInformation clientObject;

        public Global.Constants.ScripMasterStatus MasterStatus;

        public AddScripControl AddScripWindow;

        public WelcomeScreen SimWelcomeScrn;

        public Import ImportScripList;

        private OrderControl ordWindow;
        private OrderControlNew _orderControlNew;
        private TickerWindow tickWindow;

        private ToolWindow toolWindow;
        /// <summary>
        /// This starts at zero.
        /// </summary>
        private int MarketWatchSplitterHandlerAdd = 0;
        /// <summary>
        /// This starts at zero.
        /// </summary>
        private int AdvanceMarketSummarySplitterHandlerAdd = 0;
        private bool m_bIsScalingIPLIC;

        public bool IsValidLogin = false;
        public bool IsManulScripMaster;
        private bool _isConnectionLibCheck;
        public bool IsStayLoggedOff = false;
        /// <summary>
        /// For Get the servername from config file....
        /// </summary>
        private string ServerName;

        /// <summary>
        /// This maps a string key to the list of modules allowed for it. ConcurrentDictionary
        /// allows access from more than one thread.
        /// </summary>
        private ConcurrentDictionary<string, List<Global.Constants.TTModules>> groupAccess;

        public UCTermsAndCondition oTermsnConditionWindow;
        public NormalOrder oNormalOrderWindow;

        /// <summary>
        /// This counter starts at zero.
        /// </summary>
        private int intCountforSmartIDRequestResponse = 0;

        public bool IsVoiceLoggerClick = false;
        public string VLSelectedXchange;

        public Pelralix.TradeTiger.Login.FAuthSmartQ oFAuthSmartQ;
        public Pelralix.TradeTiger.Login.FAuthSubscreptionPin oFAuthSubscreptionPin;
        public bool isSaveOnLoggoff = false;
        bool isnetSym = false;
        bool isnseFO = false;
        bool ismcxSym = false;

        private AlphaScreenControl oAlphaScreenControl;

        private DataTable dtNetSym;
        private DataTable dtNseFO;
        private DataTable dtMCXSym;

        /// <summary>
        /// Class Use to Create FSServer instance..
        /// </summary>
        public Pelralix.TradeTiger.TradeTigerLayer.TTServer TTServer;

        private Tick oTicker;
        public Pelralix.TradeTiger.StockBoard.UCStockBoard UcStockViewDashBoard;

        public Pelralix.TradeTiger.StockBoard.UCCompanyDetails UCStockViewCompanyDetails = null;

        public UCBulkOrderNew AdvanceBulkOrderWindow;

        public BulkOrderComposer BulkOrderControl;

        public UserSettingsControl UserSettingsWindow;

        public AdminReportRep AdminReportWindow;

        public AdminEventArgs AdminEventArgs;
        public MFOrderReportControlRep oMFOrderReportControl;

        public ClientList oClientList;

        private System.Threading.Thread LTPValueDownload;
        /// <summary>
        /// Wach page at Portfolio..
        /// </summary>
        public UCResearchWat UCResearchWatch;
        public UCTodaysCalls UCTodaysCall;
        public UCTodaysCallsStatement UCTodaysCallStatement;
        public UCStrategyWatch UCStrategyWat;
        public UCCommWatch UCCommWat;
        public UCCurrFundamentalWat UCCurrFundWatch;
        public PerformanceChart UCResearchPerform;
        public UCStockIdeas UCStockIdeas;
        /// <summary>
        /// UserControl For Option Chain..
        /// </summary>
        public OptionChainControl UcOptionChain;
        public OptionSheet UcOptionSheet;
        public UCOptionChain UCOptionChainCntrl;
        public UCRelativeStrength UcRelativeStrength = null;

        public UCTradeCalculator UCTradeCalculator;
        public TradingJournalReport objTJReport;
        public AddScripRS UCTCAddScrip;
        public UCCurrTechnicalWatch UCCurrTechWatch;

        public SmartOption UcSmartOption = null;

        public IgniteClientSummary UCIgniteClientSummary;

        public int OptionControl;

        public SquareOffMaxTrade squareOffMaxTrade;
        public CashReportWindow CashOrderRptWindow;
        public CashReportWindow CashNetPosRptWindow;
        public CashReportWindow CashDPSRRptWindow;
        public CashReportWindow cashUnsettledRptwindow;
        public CashReportWindow cashLimitstmtRptWindow;
        public CashReportWindow cashCaObligationRptWindow;
        public CashReportWindow cashShareObligationRptWindow;
        public CashReportWindow CashIntradayLmtRptWindow;
        public CashReportWindow CashSRDetailsRptWindow;
        public CashReportWindow CashDPDetailsRptWindow;
        public CashReportWindow CashEMFDetailsRptWindow;
        public CashReportWindow CashEMFToDPDetailsRptWindow;
        public CashReportWindow AllCashRptWindow;
        public FNOReportWindow FOOrderRptWindow;
        public FNOReportWindow TurnOverRptWindow;
        public FNOReportWindow ULWiseRptWindow;
        public FNOReportWindow ExcerciseAssignRptwindow;
        public FNOReportWindow currencyLimitstmtRptWindow;
        public FNOReportWindow PositionAnalysisRptWindow;
        public FNOReportWindow CommLimitRptWindow;
        public FNOReportWindow AllDerivativesRptWindow;
        public FOTurnOverSummaryControl FOTurnOverSummaryWindow;
        public DateTime dt;
        public UCAggregateOI UcAggregateOI;
        private TopBarSettingWnd topBarSettingWindow;
        private TopBarControlNew topBarControlNew;

        private AllIndicesControl oIndicesControl;

        public MasterDownloaderControl MasterDownloaderWindow;

        private OptionCalculatorControl oOptionCalculatorControl;

        private PriceAlertControl oPriceAlertControl;

        private SpanCalculatorControl oSpanCalculatorControl;

        private VersionDownloader oVersDownloader;

        private Unlock unlock;

        private WorldIndicesControl wordIndicesControl;

        private CustomerInfoControl myProfileControl;

        private ResearchCallControl researchCallWindow;

        private UpdateCloseResearchCall updCloseResearchCallWindow;

        private CloseResearchCall closeResearchCallWindow;

        private Distributor researchUCCtrlDistributor;

        private NewsandEventsNew.NewsEvents newsNeventsNew;
        public NewsandEventsNew.FNA Newfna;
        public NewsandEventsNew.Earnings NewEarnings;
        public NewsandEventsNew.CorporateActions NewCA;
        public NewsandEventsNew.MacroEvents NewMacro;
        public NewsandEventsNew.IPO NewIpo;
        public NewsandEventsNew.TodaysEvents NETodaysEvents;

        private GraphContainer oChartControl;

        public MFAddScripControl MFAddScripWindow;

        public AddStgyScripControl AddStgyScripWindow;
        public StrategySettingControl StgySettingWindow;
        public SheruAmiSetting SheruAmiSettingWindow;
        public GreeksSettings greeksSettings;

        public bool iseditStgySetting = false;
        public bool iseditAmiStgySetting = false;

        // Dictionary for Exchange and Segment mapping
        Dictionary<String, String> dctExchToSegMap;
        TTAPIBulkOrder _oTTAPIBulkOrder;
        /// <summary>
        /// This queue holds commodity bulk-order requests in first-in, first-out order.
        /// </summary>
        Queue<Global.BulkOrderRequestCommodity> lstCommandityObjectList;
        /// <summary>
        /// LastFocusChart using for live minute candle update... 
        /// if ChartWindow is closed and adding a symbol with same timeframe and period, it will not get LTP.
        /// </summary>
        public GraphContainer LastFocusChart;
        /// <summary>
        /// Cached graph entries are keyed by GraphKey. The dictionary is concurrent, so it can be
        /// read and written from more than one thread.
        /// </summary>
        private ConcurrentDictionary<GraphKey, List<string>> ctCachedGraph;
        private ChartSettingsNew graphWindow;
        private OpenAlertList openAlertList;
        private TradePerformanceRpt _tradePerformanceRptWindow;

        private IgnitePerformanceChart igniteChartContainer;
        private AlertGroup oAlertGroupControl;



        public IgnitePopupDistributor ignitePopupDistributor;

        public Ignite.View.IgniteCallAlert igniteCallAlert;

        public Ignite.OddEnhancerCalc IgniteOddEnhance;

        public Ignite.IgniteHitListGenerate UcIgniteHitListGenerate;
        public Ignite.ViewModel.IgniteHLUpdateVM UcIgniteHitListUpdateVM;
        public Ignite.View.IgniteHitListWatch igniteHitListWatch;
        public Ignite.ViewModel.IgniteHitsVM igniteHitsVM;
        public Ignite.View.IgniteHitListAlert igniteHitsAlert;

        public Ignite.View.IgniteAlert igniteAlert;
        private Window LauncherWindow = new Window();
        public List<Global.AdminUserInfo> oAdminList = new List<Global.AdminUserInfo>();
        /// <summary>
        /// This starts at 248.
        /// </summary>
        private int width = 248;

        /// <summary>
        /// StgyMarketWatchScripSubscriptionList using to subscribe the  symbol when Active market watch is strategy market watch...
        /// </summary>
        public List<string> StgyMarketWatchScripSubscriptionList = new List<string>();

        /// <summary>
        /// PortFolioGreeksWatchScripSubscriptionList using to subscribe the  symbol when Active window  is PortFolio 
        /// Greeks Watch...
        /// </summary>
        public List<string> PortFolioGreeksWatchScripSubscriptionList = new List<string>();

        /// <summary>
        /// AdvOptionChainScripSubscriptionList using to subscribe the  symbol when Active window is Advance Option Chain...
        /// </summary>
        public List<string> AdvOptionChainScripSubscriptionList = new List<string>();
        /// <summary>
        /// This starts as an empty string, not null.
        /// </summary>
        private string hostOrgValue = string.Empty;

        #region Construction

        /// <summary> Trade tiger class constructor </summary>
        private TradeTigerClient()
        {
            // Everything below runs in one try block. If any assignment throws, the remaining
            // handlers are never wired. The error is only logged, so the object still finishes
            // constructing with part of its wiring missing.
            try
            {
                // Both raw sockets are created by field initialisers before this body runs, so
                // they exist by the time their data handlers are attached. The handlers use "+=",
                // so each construction adds another subscriber rather than replacing one.
                _objTouchSocket.OnDataIn += new McRawSocketClient.OnDataInHandler(_objTouchSocket_OnDataInTouchLine);
                _objXchangeTouchLineSocket.OnDataIn += new McRawSocketClient.OnDataInHandler(_objXchangeTouchLineSocket_OnDataIn);

                // Handlers assigned with "=" from here on replace whatever single handler was
                // there before. The most recently constructed client therefore owns these static
                // callbacks.
                TradeTigerMessageBox.OnOpenLink = new CustomMessageBox.TradeTigerMessageBox.OnOpenLinkHander(openLinkHander);
                Pelralix.TradeTiger.Login.FAuthSmartQ.OnSmartAns = new FAuthSmartQ.OnSmartAnsHandler(oFAuthSmartQ_OnSmartAns);
                Pelralix.TradeTiger.Login.FAuthSubscreptionPin.OnPin = new FAuthSubscreptionPin.OnPinHandler(oFAuthSubscreptionPin_OnPin);

                Pelralix.TradeTiger.OrderServices.IgniteUtility.Instance().OnPopUpCreatPlan = new Pelralix.TradeTiger.OrderServices.IgniteUtility.OnPopUpCreatPlanHandler(oIgniteUtilityNew_OnPopUpCreatPlan);
                StockViewCoreData.OnStockViewCoreCompleted = StockViewCoreData_OnStockViewCoreCompletedHandler;
                StockViewCoreData.OnStockViewDeltaDownloadCompleted = StockViewCoreData_OnStockViewDeltaDownloadCompletedHandler;
                StockViewCoreData.OnInitiateDetailView = StockViewCoreData_OnInitiateDetailView;
                StockViewCoreData.OnRequest = StockViewCoreData_OnRequest;
                StockViewCoreData.OnLtpRequest = StockViewCoreData_OnLtpRequest;
                StockViewCoreData.OnDeltaValuesCompleted = StockViewCoreData_OnDeltaValuesCompleted;
                StockViewCoreData.OnRefreshRequest = new StockBoard.OnRefreshRequestHandler(GraphWindow_OnRefreshGraph);

                LoadGreeksSetting();
                Global.Constants.OnInactiveLock = new Global.Constants.OnInactiveLockHandler(oOnInactiveLockHandler);
                Pelralix.TradeTiger.ReportServices.RequestUtilityNew.ObjRequestUtilityNew.OnNewsNEventsStore = new Action(NNE_NewsNeventsStore);
                Pelralix.TradeTiger.Global.Constants.TradeRequestTranCodeComp.OnStgyOnFly = new Action<Global.Constants.TradeRequestTranCode, string>(OnStgyOnFly);
                StickyWindowComponent.OnPopupIntialize = new Action<ReportsName, global::ReportServices.ReportRequest>(OnPopupIntialize);
                ReportsUtility.OnReportDataCompleted = new Action<ReportsName, object>(OnStockReportDataCompleted);
                ReportsUtility.OnMCastDataCompleted = new Action<ReportsName, string>(OnMCastDataCompleted);
                ReportsUtility.OnBracketUpdated = new Action<bool, string>(OnBracketUpdated);
                ReportsUtility.OnScripListCompleted = new ReportsUtility.OnScripListCompletedHandler(OnScripListCompleted);
                ReportsUtility.OnUpdateReports = new Action<ReportsName, int, int>(OnUpdateReports);
                ReportsUtility.OnDetailsReport = new Action<string, ReportsName, bool>(OnDetailsReport);
                ReportsUtility.OnInvokeGraph = InvokeGraph;
                ReportsUtility.OnNewsNEventsData = new Action(NNE_NewsNeventsStore);
                ReportsUtility.OnPrimaryPortConnected = new Func<bool>(ReportsUtility_OnPrimaryPortConnected);
                Pelralix.TradeTiger.Global.Constants.TradeRequestTranCodeComp.OnAmiStgyOnFly = new Action<Global.Constants.TradeRequestTranCode, string>(OnAmiStgyOnFly);
                // These two requests use "+=" instead of "=". Every construction adds a handler,
                // and any earlier one stays attached.
                Pelralix.TradeTiger.ReportServices.RequestUtilityNew.ObjRequestUtilityNew.OnScripReq += new Action<List<MarketWatchItem>, bool>(RequestUtilityNew_OnScripReq);
                Pelralix.TradeTiger.ReportServices.RequestUtilityNew.ObjRequestUtilityNew.OnGraphMarketPriceRequest += new Action<List<MarketWatchItem>>(RequestUtilityNew_OnGraphMarketPriceRequest);
                NewsNeventsStocks.OnDynamicDownloadCompleted = new Action<Global.Constants.NewsNeventsModuleType, Global.Constants.DownloadType, List<MarketWatchItem>>(NewsNeventsStocks_OnDynamicDownloadCompleted);
                NewsNeventsStocks.OnDynamicClearNewsSymbols = new Action(NewsNeventsStocks_OnDynamicClearNewsSymbols);
                Pelralix.TradeTiger.CMSRepository.DataStorage.CMSData.OnCMSCoreCompleted = new OnCMSCoreCompletedArgs(CMSDataInstance_OnCMSCoreCompleted);
                FOTurnOverDataStorage.OnDataCompleted = CreateFOTOverSummaryWindow;
                ReportsUtility.OnUpdateFNOReportMTMBPL = new Action<decimal, decimal>(UpdateFNOReportMTMBPL);
                ReportsUtility.OnFetchFNOReportMTMBPL = new Action(FteFNOReportMTMBPL);

                // The client is handed to XltOptBusinessObjects before its request and update
                // callbacks are set, so the reference is already in place when the handlers are
                // attached.
                XltOptBusinessObjects.TTClient = this;
                XltOptBusinessObjects.XltOptRequest = new XltOptBusinessObjects.XltOptRequestHandler(XltOptRequestHandlerInstance_XltOptRequest);
                XltOptBusinessObjects.OnCallWatchUpdate = new XltOptBusinessObjects.OnCallWatchUpdateHandler(XltOptRequestHandlerInstance_OnCallWatchUpdate);
                XltOptBusinessObjects.OnXltOptOpenChart = new XltOptBusinessObjects.OnXltOptOpenChartHandler(XltOptionBusinessObjectOnXltOptOpenChart);
                XltOptBusinessObjects.OnOpenChartFromPerfomance = new XltOptBusinessObjects.OnOpenChartFromPerfomanceHandler(XltOptionBusinessObjects_OnOpenChartFromPerfomance);
                XltOptBusinessObjects.OnLtpRequest = new XltOptBusinessObjects.OnLtpRequestHandler(XltOptiontBusinessObjects_OnLtpRequest);
                XltOptBusinessObjects.OnLtpGraphHeaderReq = new XltOptBusinessObjects.OnLtpGraphHeaderReqHanlder(XltOptionBusinessObjects_OnLtpGraphHeaderReq);
                XltOptBusinessObjects.OnLtpGraphHeaderReq_List = new XltOptBusinessObjects.OnLtpGraphHeaderReqHanlder_List(XltOptionBusinessObjects_OnLtpGraphHeaderReq_List);
                TradeHunterBusinessObjects.TradeHunterRequest = new TradeHunterBusinessObjects.TradeHunterRequestHandler(TradeHunterRequestHandlerInstance_TradeHunterRequest);
                TradeHunterBusinessObjects.OnLtpRequest = new TradeHunterBusinessObjects.OnLtpRequestHandler(TradeHunterBusinessObjects_OnLtpRequest);
                TradeHunterBusinessObjects.OnLtpSingleRequest = new TradeHunterBusinessObjects.OnLtpSingleRequestHandler(TradeHunterBusinessObjects_OnLtpSingleRequest);
                RohitScannerBusinessObjects.OnLtpRequest = new RohitScannerBusinessObjects.OnLtpRequestHandler(RohitScannerBusinessObjects_OnLtpRequest);
                RohitScannerBusinessObjects.RohitScannerRequest = new RohitScannerBusinessObjects.RohitScannerRequestHandler(RohitScannerRequestHandlerInstance_RohitScannerRequest);
                RohitScannerBusinessObjects.TradeOrderConfirmation = new RohitScannerBusinessObjects.OnTradeOrderConfirmation(RohitScannerBusinessObjects_OnTradeOrderConfiramtion);
            }
            catch (Exception Ex)
            {
                TTLogger.Error(Ex.ToString(), MessageType.ERROR);
            }
        }

        #endregion "Construction"
        /// <summary>
        /// function for intialize the igncallVM and create the window
        /// </summary>
        internal void CreateIgniteCallPerform()
        {
            try
            {
                // The view model is built and wired only on the first call. Later calls reuse it
                // and keep the handlers set here.
                if (igniteCallPerformsVM == null)
                {
                    // The module is given both to the constructor and to ModuleID below. Keep the
                    // two values the same when changing either.
                    igniteCallPerformsVM = new IgniteCallPerformsVM(Global.Constants.eAccessModule.CBR);
                    igniteCallPerformsVM.OnInvokeIgnitePerformArgs = new IgniteCallPerformAgrs(oInvokeIgnitePerfom);
                    igniteCallPerformsVM.OnIgnitePlaceOrder = new IgniteOrderPlaceAgrsNew(oIgnitePlaceOrder);
                    igniteCallPerformsVM.OnIgniteSaveReport = new OnIgniteSaveReportAgrs(OIgniteReport);
                    igniteCallPerformsVM.OnInvokeGraphIgnCall = new IgniteCallPerformsVM.OnInvokeGraphHandler(igniteCallVM_OnInvokeGraphIgnCall);

                    igniteCallPerformsVM.ModuleID = Global.Constants.eAccessModule.CBR;
                }
                // The shared static instance is reassigned on every call, not only when the view
                // model is first created. Calling this method again republishes the same object.
                IgniteCallPerformsVM.IgnitePerformInstance = igniteCallPerformsVM;
            }
            catch (Exception ex)
            {
                TTLogger.Log(Constants.ADMIN_LOGTYPE_HANDLE, MessageType.EXCEPTION, GlobalErrorCode.TradeTigerClient_5659 + ex.ToString());
            }
        }

        /// <summary>
        /// function for intialize the igncallVM and create the window
        /// </summary>
        internal void CreateXltCallPerform()
        {
            try
            {
                // This is built the same way as the call-performance view model, but with module
                // XBR. It shares the same performance, order, report and graph handlers.
                if (xltCallPerformsVM == null)
                {
                    xltCallPerformsVM = new IgniteCallPerformsVM(Global.Constants.eAccessModule.XBR);
                    xltCallPerformsVM.OnInvokeIgnitePerformArgs = new IgniteCallPerformAgrs(oInvokeIgnitePerfom);
                    xltCallPerformsVM.OnIgnitePlaceOrder = new IgniteOrderPlaceAgrsNew(oIgnitePlaceOrder);
                    xltCallPerformsVM.OnIgniteSaveReport = new OnIgniteSaveReportAgrs(OIgniteReport);
                    xltCallPerformsVM.OnInvokeGraphIgnCall = new IgniteCallPerformsVM.OnInvokeGraphHandler(igniteCallVM_OnInvokeGraphIgnCall);

                    xltCallPerformsVM.ModuleID = Global.Constants.eAccessModule.XBR;
                }
                // Publishing happens on every call and points the static XltPerformInstance at
                // this object. IgnitePerformInstance is left untouched.
                IgniteCallPerformsVM.XltPerformInstance = xltCallPerformsVM;
            }
            catch (Exception ex)
            {
                TTLogger.Log(Constants.ADMIN_LOGTYPE_HANDLE, MessageType.EXCEPTION, GlobalErrorCode.TradeTigerClient_5740 + ex.ToString());
            }
        }


        /// <summary>
        /// function for intialize the IgncallPerformVM and create the window
        /// </summary>
        internal void CreateCallWatch()
        {
            try
            {
                // The view model, its handlers and the watch view are created together only on the
                // first call. After that the existing instances are kept.
                if (igniteCallsVM == null)
                {
                    igniteCallsVM = new IgniteCallsVM(Global.Constants.eAccessModule.CBR);
                    igniteCallsVM.OnIgniteOrderPlace = new IgniteOrderPlaceAgrs(oIgniteOrderPlace);
                    igniteCallsVM.OnIgnitePlaceOrder = new IgniteOrderPlaceAgrsNew(oIgnitePlaceOrder);
                    igniteCallsVM.OnIgniteShowPopUp = new IgniteShowPopupAgrs(oIgniteShowPopupWindow);
                    igniteCallsVM.OnIgniteSetAlert = new IgniteSetAlertAgrs(oIgniteSetAlert);
                    igniteCallsVM.OnIgnitecallUpdated = new OnIgnitecallUpdateHandler(oIgniteCall_Updated);
                    igniteCallsVM.OnIgniteSaveReport = new OnIgniteSaveReportAgrs(OIgniteCallsReport);
                    igniteCallsVM.OnInvokeShowChart = new OnIgniteShowChart(onOpenChart);
                    // The watch view is constructed before eProdType and OnserverConnected are set
                    // on the view model. Anything the view reads while it is being constructed
                    // sees the values held before those two assignments.
                    igniteCallWatch = new IgniteCallWatch(igniteCallsVM);
                    igniteCallsVM.eProdType = Global.Constants.eAccessModule.CBR;
                    igniteCallsVM.OnserverConnected = new IgniteCallsVM.OnserverConnectedHandler(vmIgnCallInstance_OnserverConnected);
                }
                // This runs on every call, including when the view model already existed, with a
                // null sender and a zero argument.
                igniteCallsVM.OnDisplayScaling(null, 0);
            }
            catch (Exception ex)
            {
                TTLogger.Log(Constants.ADMIN_LOGTYPE_HANDLE, MessageType.EXCEPTION, GlobalErrorCode.TradeTigerClient_5815 + ex.ToString());
            }
        }

        /// <summary>
        /// This reports whether the XltOpt server status is Connected. It is the handler attached
        /// to the call watch view model.
        /// </summary>
        internal bool vmIgnCallInstance_OnserverConnected()
        {
            return (XltOptBusinessObjects.Instance.ServerStatus == ServerConnectionStatus.Connected) ? true : false;
        }


        /// <summary>
        /// This is the same check as above, but it reads the RohitScanner server status instead of
        /// the XltOpt one.
        /// </summary>
        internal bool XltvmIgnCall_vmIgnCallInstance_OnserverConnected()
        {

            return (RohitScannerBusinessObjects.Instance.ServerStatus == ServerConnectionStatus.Connected) ? true : false;
        }
    }
}
