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

    /// <summary>
    /// The client's fields that its other members read.
    /// </summary>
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
        public UCRelativeStrength UcRelativeStrength = null;


        public UCBulkOrderNew AdvanceBulkOrderWindow;

        public BulkOrderComposer BulkOrderControl;

        public UserSettingsControl UserSettingsWindow;

        public AdminReportRep AdminReportWindow;

        public AdminEventArgs AdminEventArgs;
        public MFOrderReportControlRep oMFOrderReportControl;

        public ClientList oClientList;

        private System.Threading.Thread LTPValueDownload;
        public UCTodaysCallsStatement UCTodaysCallStatement;
        public PerformanceChart UCResearchPerform;
        public UCStockIdeas UCStockIdeas;
        /// <summary>
        /// UserControl For Option Chain..
        /// </summary>
        public OptionChainControl UcOptionChain;
        public OptionSheet UcOptionSheet;
        public UCOptionChain UCOptionChainCntrl;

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

        private AllIndicesControl oIndicesControl;

        public MasterDownloaderControl MasterDownloaderWindow;

        private OptionCalculatorControl oOptionCalculatorControl;

        private PriceAlertControl oPriceAlertControl;

        private SpanCalculatorControl oSpanCalculatorControl;

        private VersionDownloader oVersDownloader;

        private Unlock unlock;

        private WorldIndicesControl wordIndicesControl;

        private CustomerInfoControl myProfileControl;



        private CloseResearchCall closeResearchCallWindow;

        private Distributor researchUCCtrlDistributor;

        public NewsandEventsNew.Earnings NewEarnings;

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

        public Ignite.ViewModel.IgniteHLUpdateVM UcIgniteHitListUpdateVM;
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
    }
}
