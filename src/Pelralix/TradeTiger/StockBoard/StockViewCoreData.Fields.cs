namespace Pelralix.TradeTiger.StockBoard
{
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Security.Cryptography;

    public partial class StockViewCoreData
    {
        /// <summary>
        /// The general synchronization lock
        /// </summary>
        private static readonly object _syncLock = new object();

        /// <summary>
        /// The Customer holdings
        /// </summary>
        public ObservableCollection<CustomerHolding> customerHoldings = new ObservableCollection<CustomerHolding>();

        /// <summary>
        /// The Core call cycle reference
        /// </summary>
        private Dictionary<TradeRequestTranCode, long> _coreCallCycleRef = new Dictionary<TradeRequestTranCode, long>();

        /// <summary>
        /// The view list
        /// </summary>
        private List<ViewMaster> _viewList = new List<ViewMaster>();

        /// <summary>
        /// The newstype list
        /// </summary>
        private List<NewsTypeMaster> _newstypeList = new List<NewsTypeMaster>();

        /// <summary>
        /// The trend list
        /// </summary>
        private List<TrendMaster> _trendList = new List<TrendMaster>();

        /// <summary>
        /// The library
        /// </summary>
        private StockViewCalls _library = new StockViewCalls();

        /// <summary>
        /// The technical views
        /// </summary>
        private TechnicalViews _technicalViews = new TechnicalViews();

        /// <summary>
        /// The technical views graph
        /// </summary>
        private List<TechnicalViewGraph> _technicalViewsGraph = new List<TechnicalViewGraph>();

        /// <summary>
        /// Graph data for the fundamental views, kept alongside the technical view graph list.
        /// </summary>
        private List<FundamentalViewGraph> _fundamentalViewsGraph = new List<FundamentalViewGraph>();

        /// <summary>
        /// The stock exchange master
        /// </summary>
        private List<StockExchangeMaster> _stockExchangeMaster = new List<StockExchangeMaster>();

        /// <summary>
        /// The fundamental views
        /// </summary>
        private FundamentalViews _fundamentalViews = new FundamentalViews();

        /// <summary>
        /// The news views
        /// </summary>
        private NewsViews _newsViews = new NewsViews();

        /// <summary>
        /// The index views
        /// </summary>
        private IndexViews _indexViews = new IndexViews();

        /// <summary>
        /// The financial views
        /// </summary>
        private FinancialViews _financialViews = new FinancialViews();

        /// <summary>
        /// The scripmaster
        /// </summary>
        private StockViewScripMaster _scripmaster = new StockViewScripMaster();

        /// <summary>
        /// The Financial view Headers
        /// </summary>
        internal List<FinancialViewHeaders> FinancialViewHeadersList = new List<FinancialViewHeaders>();

        /// <summary>
        /// The ScripList
        /// </summary>
        private List<string> _scripList = new List<string>();

        /// <summary>
        /// The scrip list for news
        /// </summary>
        private List<int> _scripListForNews = new List<int>();
        /// <summary>
        /// Running total of peer entries. It starts at zero and is independent of the LstPeerStocks
        /// count.
        /// </summary>
        private int _peerTotalCount = 0;

        /// <summary>
        /// The feed based scrip dictionary
        /// </summary>
        public Dictionary<int, List<MarketWatchItem>> DicFeedScrips = new Dictionary<int, List<MarketWatchItem>>();

        /// <summary>
        /// The customer scrip holding
        /// </summary>
        private ObservableCollection<ScripHolding> _customerScripHolding = new ObservableCollection<ScripHolding>();

        /// <summary>
        /// Internal and mutable, so other classes in the assembly can change it directly with no
        /// notification.
        /// </summary>
        internal List<NetPositionCount> NetPositionCount = new List<NetPositionCount>();

        /// <summary>
        /// List of stock news color key words
        /// </summary>
        private List<StockNewsColorKeyWords> _stockNewsColorKeyWords = new List<StockNewsColorKeyWords>();

        /// <summary>
        /// Kept separately from lstNewsScripsSubscribed so newly subscribed news can be told apart
        /// from news already held.
        /// </summary>
        public List<NewsView> lstExistingNews = new List<NewsView>();
        /// <summary>
        /// Keyed by scrip code, with each code mapping to every customer holding for that scrip. A
        /// missing key means no holdings were recorded for that scrip.
        /// </summary>
        private Dictionary<int, List<CustomerHolding>> dicCustomerScripHolding = new Dictionary<int, List<CustomerHolding>>();

        /// <summary>
        /// The customer position data
        /// </summary>
        private DataTable _customerPositionData = new DataTable("CustomerPosition");

        /// <summary>
        /// Named table for profit and loss data. It has no columns until the table setup adds them.
        /// </summary>
        private DataTable _pl = new DataTable("PL");

        /// <summary>
        /// The ltp scrip code subscription
        /// </summary>
        public List<string> LTPriceSubscription = new List<string>();

        /// <summary>
        /// Public and mutable, so callers can replace entries. Peer data for the current scrip is
        /// read from here.
        /// </summary>
        public List<StockViewPeers> LstPeerStocks = new List<StockViewPeers>();

        /// <summary>
        /// Items to subscribe for the dashboard feed. Kept beside DashBoardSubscribeExisting so new
        /// requests can be compared with subscriptions already active.
        /// </summary>
        public List<MarketWatchItem> DashBoardSubscribe = new List<MarketWatchItem>();
        /// <summary>
        /// Subscriptions already active for the dashboard, compared against DashBoardSubscribe.
        /// </summary>
        public List<MarketWatchItem> DashBoardSubscribeExisting = new List<MarketWatchItem>();

        /// <summary>
        /// The previous scrip code
        /// </summary>
        private List<int> _previousScripCode = new List<int>();

        /// <summary>
        /// The current stock view feed
        /// </summary>
        internal eStockViewFeed CurrentFeed;

        /// <summary>
        /// Integer selection index used alongside CurrentFeed and CurrentCompanyTab.
        /// </summary>
        internal int CurrentSelection;

        /// <summary>
        /// Static, so the map is shared across instances and not cleared with instance state. It is
        /// keyed by an integer, and each key maps to a list of subscription strings.
        /// </summary>
        private static Dictionary<int, List<string>> _subscriptionMap = new Dictionary<int, List<string>>();

        /// <summary>
        /// Null until assigned. Code that reads it before assignment must handle null.
        /// </summary>
        private ReportColumnStructure[] _reportColumns;

        /// <summary>
        /// Null until first set.
        /// </summary>
        private string _currentKey;

        /// <summary>
        /// Tracks, for each PWM, whether a close is pending. Each PWM key holds one flag.
        /// </summary>
        private Dictionary<PWM, bool> waitingForClose = new Dictionary<PWM, bool>();

        /// <summary>
        /// Starts at zero.
        /// </summary>
        private int _counter;

        /// <summary>
        /// Null until assigned, unlike the dictionaries above, which are created up front.
        /// </summary>
        private Dictionary<string, string> _keyValueMap;

        /// <summary>
        /// The customer holding jason data
        /// </summary>
        private List<JasonScripHolding> _customerHoldingJasonData = new List<JasonScripHolding>();

        /// <summary>
        /// The customer holding jason data
        /// </summary>
        private List<JasonCustHolding> _customertHoldingJasonData = new List<JasonCustHolding>();

        /// <summary>
        /// The core customer holding temporary config
        /// </summary>
        private DataTable _coreCustomerHoldingTempConfig = new DataTable("CoreCustomerHoldingTempConfig");

        /// <summary>
        /// The customer holding temporary config
        /// </summary>
        private DataTable _customerHoldingTempConfig = new DataTable("CustomerHoldingTempConfig");

        /// <summary>
        /// The explicit scrip holding configuration
        /// </summary>
        private DataTable _explicitCustomerScripHoldingConfig = new DataTable("ExplicitCustomerScripHoldingConfig");

        /// <summary>
        /// The holdings configuration
        /// </summary>
        private DataTable _holdingsConfig = new DataTable("HoldingsConfig");

        /// <summary>
        /// Null until assigned. Enumerating it before assignment throws.
        /// </summary>
        private IEnumerable<FundamentalView> _fundamentalViewItems;

        /// <summary>
        /// The is log
        /// </summary>
        public bool IsLog = true;

        /// <summary>
        /// A static single delegate field rather than an event, so one assignment replaces any
        /// earlier handler.
        /// </summary>
        private static OnSendStockViewSubscriptionRequest OnOnSendStockViewSubscriptionRequest;


        #region Public Methods and Operators

        /// <summary>
        /// Occurs when [on stock view add update].
        /// </summary>
        public static event OnStockViewAddUpdateArgs OnStockViewAddUpdate;

        /// <summary>
        /// Occurs when [on stock view core completed].
        /// </summary>
        public static event OnStockViewCoreCompletedArgs OnStockViewCoreCompleted;

        /// <summary>
        /// Occurs when [on delta download completed].
        /// </summary>
        public static event OnStockViewDeltaDownloadCompletedHandler OnDeltaDownloadCompleted;

        /// <summary>
        /// Occurs when [on LTP request].
        /// </summary>
        public static event OnLtpRequestHandler OnLtpRequest;

        /// <summary>
        /// Occurs when [on server request].
        /// </summary>
        public static event OnRequestHandler OnServerRequest;

        /// <summary>
        /// Occurs when [on detail view initiate].
        /// </summary>
        public static event OnDetailViewInitiateHandler OnInitiateDetailView;

        /// <summary>
        /// Occurs when [on place bulk order].
        /// </summary>
        public static event OnPlaceBulkOrderHandler OnPlaceBulkOrder;

        /// <summary>
        /// Occurs when [on stock view news update].
        /// </summary>
        public static event OnStockViewNewsUpdateHandler OnStockViewNewsUpdate;

        /// <summary>
        /// Occurs when [on trading sever request].
        /// </summary>
        public static event Action<Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode, string> OnTradingSeverRequest;

        /// <summary>
        /// Occurs when [on delta calculated].
        /// </summary>
        public static event OnStockViewDeltaCalculation OnDeltaCalculated;

        /// <summary>
        /// Occurs when [on back clicked].
        /// </summary>
        public static event UCDetailScripOnBackClickHandler OnBackClicked;

        /// <summary>
        /// Occurs when [on update index display data].
        /// </summary>
        public static event OnUpdateIndexDisplayDataHandler OnUpdateIndexDisplayData;

        /// <summary>
        /// Occurs when [on refresh chart].
        /// </summary>
        public static event OnRefreshChartHandeler OnRefreshChart;

        /// <summary>
        /// Occurs when [on refresh for searched scrip].
        /// </summary>
        public static event OnRefreshRequestHandler OnRefreshReqList;

        /// <summary>
        /// Occurs when [on stock view loaded through search].
        /// </summary>
        public static event OnLoadForSearchHandler OnLoadSearch;

        /// <summary>
        /// Occurs when [on delta values completed].
        /// </summary>
        public static event OnDeltaValuesCompletedHandler OnDeltaValuesCompleted;

        /// <summary>
        /// Occurs when [on detail scrip lost focus].
        /// </summary>
        public static event OnDetailScripFocusLostHandler OnDetailScripLostFocus;

        /// <summary>
        /// Occurs when [on fav limit reached].
        /// </summary>
        public static event OnFavouriteLimitReachedHandler OnFavLimitReached;

        /// <summary>
        /// Occurs when [on chart changed].
        /// </summary>
        public static event OnChartChangeHandler OnChartChanged;

        #endregion

        public IEnumerable<FundamentalView> FundViewData
        {
            get
            {
                return this._fundamentalViewItems;
            }
            set
            {
                this._fundamentalViewItems = value;
                NotifyPropertyChanged("FundViewData");
            }
        }
    }
}
