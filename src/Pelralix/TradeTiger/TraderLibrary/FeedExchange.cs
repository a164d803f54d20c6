/*
 * Holds the shared state of an abstract per-exchange market feed: thread lists, CQueue work
 * queues, scrip master dictionaries, market data holders, subscription maps, text result builders
 * and events. Subclasses supply scrip master parsing and (de)serialization through the abstract
 * methods. Most fields here have no initializer, so they stay null until assigned elsewhere, while
 * the subscription maps, GraphDataHolder and the StringBuilders start empty. The only property
 * with logic is HolidayMaster, whose setter also writes into the static MarketData.HolidayMaster
 * map under this feed's enum exchange code.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

using System.Threading;
using System.Windows;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MessageBoard;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Thread lists are grouped by processing stage (feed receive, scrip master download and
        /// deserialize, master processing, parsing, storage, graphs); each is declared without an
        /// initializer, so it is null until a list is assigned.
        /// </summary>
        private List<Thread> feedReceivThread;
        private List<Thread> feedThreads;
        private List<Thread> scripmasterDeserializesupThread;
        private List<Thread> scripmasterDeserializeThread;
        private List<Thread> scripmasterupThread;
        private List<Thread> scripmasterThreads;
        private List<Thread> masterProcessThread;
        private List<Thread> masterProcessThreadStrategy;
        private List<Thread> masterParseThreads;
        private List<Thread> storeDataThreads;
        private List<Thread> runGraphProcessThread;

        /// <summary>
        /// Deferred work queues; the market watch, strategy and favourite variants come in string[]
        /// and byte[] forms and are kept as separate queues rather than one mixed queue.
        /// </summary>
        private CQueue<string[]> MasterDefferedListMarketWatch;
        private CQueue<string[]> MasterDefferedListMarketWatchStrategy;
        private CQueue<byte[]> MasterDefferedListMarketWatchByte;
        private CQueue<byte[]> MasterDefferedListFavouriteWatchByte;
        private CQueue<byte[]> MasterDefferedListMarketWatchByteStrategy;
        private CQueue<byte[]> MasterDefferedListGreeksMarketWatchByteStrategy;
        private CQueue<byte[]> MasterDefferedListAddInMasterDownload;
        private CQueue<MarketWatchVO> QueueLoadFromMarketWatchToScripMasterList;
        private CQueue<ChartUpdateItem> ListOfTickObjtoUpdate;
        private CQueue<string[]> ScripMasterDownloadListNew;
        private CQueue<string[]> ScripMasterDownloadOldList;

        private CQueue<string[]> DeserializeScripMaster;
        private CQueue<string[]> deserializeScripMasterByte;
        private CQueue<string[]> DefferedScripMasterDownload;
        private CQueue<string[]> ScripMasterProcessor;
        private CQueue<string[]> GraphRequestDispatch;

        /// <summary>
        /// Plain int counters named after the scrip master queues above; they start at zero and
        /// nothing here ties their values to the queue lengths.
        /// </summary>
        private int DeserializeScripMasterCount;
        private int DeserializeScripMasterByteCount;
        private int scripMasterDownloadNewListCount;
        private int scripMasterDownloadOldListCount;

        private CQueue<MarketWatchVO> QueueLoadFromMarketWatchToMarketWatchList;
        /// <summary>
        /// Enum exchange code used as the key by the HolidayMaster setter; it is a separate field
        /// from the string exchangeCode behind ExchangeCode, and this code does not keep the two in
        /// step.
        /// </summary>
        Constants.ExCode _exchangeCode;
        #region Member Variables
        private string exchangeCode;
        private string exchangeName;
        public Dictionary<string, string> ReverseScripMaster;
        /// <summary>
        /// The Scrip Master Dictionary, contains basic details about all the instruments: Scrip Code, Exchange Segment, etc. 
        /// </summary>
        public Dictionary<string, ScripMaster> ScripMaster;

        /// <summary>
        /// contain the strategy Scrip details
        /// </summary>
        private Dictionary<string, ScripMaster> StrategyScripMasterData;
        /// <summary>
        /// contain the All section wise enabled securities Scrip details
        /// </summary>
        private Dictionary<string, ScripMaster> othersExchangeData;
        /// <summary>
        /// Public field rather than a property, so any holder of the feed can read or overwrite the
        /// scrip master download status directly.
        /// </summary>
        public Constants.ScripMasterStatus MasterDownloadStatus;
        private long currentVersion;
        private Constants.Status marketStatus;
        private DateTime marketTime;
        private int index;
        private int index1;
        private int count;
        private int fcMixModeCount;
        private int _conectionRetryCountBuffer;
        private int _retryMsgBoxCount;
        private int _retryLoginCounter;
        private int feedConnectionTimer;
        private int _logOnTimes;
        private int loadMfMwCounter;
        private int _forFOCircuitData;
        private int _forFOOIData;
        private int _forGraphData;
        private List<int> _holidayMaster;
        private HolidayMaster holidayMasterObj;
        private List<int> targerPointVolume;
        private int _forLetestVersion;
        /// <summary>
        /// Only flag in this group with an initializer; it starts true, while the int counters
        /// start at zero.
        /// </summary>
        private bool isEnabled = true;

        /// <summary>
        ///  graph data Holder: the bars of each chart data request in flight, by its code and exchange
        /// (TradeTigerClient.BuildAndSendGraphRequest sets the entry before it sends the request).
        /// </summary>
        public ConcurrentDictionary<string, GraphData> GraphDataHolder = new ConcurrentDictionary<string, GraphData>();
        /// <summary>
        /// Created empty at declaration, so AddedMarketWatch returns a usable dictionary from
        /// construction; AddedMarketDepth, AddedMFMarketWatch, AddedFundamental and AddedTicks
        /// return null until their uninitialized backing fields are assigned.
        /// </summary>
        private Dictionary<string, MarketWatchVO> marketWatchFOHolder = new Dictionary<string, MarketWatchVO>();
        /// <summary>
        /// all value of Added Scrips
        /// </summary>
        private Dictionary<string, MarketDepthVO> MarketDepthHolder;
        private Dictionary<string, MFTick> mfMarketWatchHolder;
        private Dictionary<string, Fundamental> AddedFundamentalData;

        /// <summary>
        ///  Latest News for each scrip
        /// </summary>
        private Dictionary<string, ObservableCollection<NewsDataStore>> dicNewsData;
        /// <summary>
        /// Earnings per key, held as observable collections like the news map, so bound views can
        /// follow adds and removes.
        /// </summary>
        private Dictionary<string, ObservableCollection<EarningData>> dicEarningData;
        List<Tick> addedTicks;
        private List<string> requestedScripList;
        private List<string> subscribedScripList;
        private List<string> pendingScripList;
        /// <summary>
        /// Subscription bookkeeping: a flat scrip list plus one map per module type from a key to a
        /// string list, and SubscriptionModules from a key to the modules using it; all start
        /// empty.
        /// </summary>
        public List<string> ScripSubscriptionList = new List<string>();
        public Dictionary<string, List<string>> ScripInMarketWatch = new Dictionary<string, List<string>>();
        public Dictionary<string, List<string>> ScripInStgyMarketWatch = new Dictionary<string, List<string>>();
        public Dictionary<string, List<string>> ScripInPortFolioGreekwatch = new Dictionary<string, List<string>>();
        public Dictionary<string, List<string>> ScripInAdvanceOptionChain = new Dictionary<string, List<string>>();
        public Dictionary<string, List<string>> ScripInOptionStation = new Dictionary<string, List<string>>();
        /// <summary>
        /// These are plain List and Dictionary instances, unlike the ConcurrentDictionary used for
        /// GraphDataHolder, so any access from more than one thread must be coordinated by the
        /// callers.
        /// </summary>
        public Dictionary<string, List<Constants.TTModules>> SubscriptionModules = new Dictionary<string, List<Constants.TTModules>>();
        /// <summary>
        /// Public builders that accumulate text results per result type; each starts empty and
        /// nothing here clears them.
        /// </summary>
        public StringBuilder sbNCATCResult = new StringBuilder();
        public StringBuilder sbNFATCResult = new StringBuilder();
        public StringBuilder sbRNATCResult = new StringBuilder();
        public StringBuilder sbMXATCResult = new StringBuilder();
        public StringBuilder sbRelativeStrengthData = new StringBuilder();
        public StringBuilder sbScannerResult = new StringBuilder();
        public StringBuilder sbAlertData = new StringBuilder();
        /// <summary>
        /// Maps an index token string to an integer position; it starts empty.
        /// </summary>
        private Dictionary<string, int> IndicesTokenToIndexMap = new Dictionary<string, int>();

        public string CurrentRSreqId = string.Empty;

        private string TMStatus = string.Empty;
        /// <summary>
        /// Accumulates TotalOIData entries; it starts as an empty list.
        /// </summary>
        private List<TotalOIData> AllDFTServerResponse = new List<TotalOIData>();


        #endregion Member Variables

        #region Properties

        /// <summary>
        /// Represents the code of the Exchange.
        /// </summary>
        public string ExchangeCode
        {
            get { return this.exchangeCode; }
            set { this.exchangeCode = value; }
        }

        /// <summary>
        /// Represents the name of the Exchange.
        /// </summary>
        public string ExchangeName
        {
            get { return this.exchangeName; }
            set { this.exchangeName = value; }
        }

        /// <summary>
        /// gets or sets the current version of the scrip master
        /// </summary>
        public long Version
        {
            // Version reads and writes currentVersion with no checks, so any long value, including
            // zero or negative, is accepted.
            get { return this.currentVersion; }
            set { this.currentVersion = value; }
        }

        /// <summary>
        /// get or sets the status of the exchange segment - open / pre open / pre close / close
        /// </summary>
        public Constants.Status MarketStatus
        {
            get { return this.marketStatus; }
            set { this.marketStatus = value; }
        }

        /// <summary>
        /// The Server time.
        /// </summary>
        public DateTime MarketTime
        {
            get { return marketTime; }
            // The private setter means only code inside FeedExchange can change MarketTime;
            // outside callers can only read it.
            private set { marketTime = value; }
        }


        public List<int> HolidayMaster
        {
            get { return this._holidayMaster; }
            // Setting HolidayMaster updates the field and then writes the same value into the
            // static MarketData.HolidayMaster keyed by _exchangeCode, so the entry lands under
            // whatever enum code this feed holds at that moment; the getter reads only the field.
            set
            {
                this._holidayMaster = value;
                MarketData.HolidayMaster[this._exchangeCode] = this._holidayMaster;
            }
        }

        /// <summary>
        /// HolidayMasterObj is a separate store with no link to the HolidayMaster list or to
        /// MarketData.
        /// </summary>
        public HolidayMaster HolidayMasterObj
        {
            get { return this.holidayMasterObj; }
            set { this.holidayMasterObj = value; }
        }

        /// <summary>
        /// Returns the Added fundamental data
        /// </summary>
        public Dictionary<string, Fundamental> AddedFundamental
        {
            get { return this.AddedFundamentalData; }
            private set { this.AddedFundamentalData = value; }
        }
        /// <summary>
        /// Returns the Complete Marketwatch data
        /// </summary>
        public Dictionary<string, MarketWatchVO> AddedMarketWatch
        {
            // AddedMarketWatch is backed by marketWatchFOHolder; the private setter lets only this
            // class swap the whole dictionary, but callers can still add or remove entries through
            // the returned reference.
            get { return this.marketWatchFOHolder; }
            private set { this.marketWatchFOHolder = value; }
        }
        /// <summary>
        /// Returns the Complete Market depth data
        /// </summary>
        public Dictionary<string, MarketDepthVO> AddedMarketDepth
        {
            get { return this.MarketDepthHolder; }
            private set { this.MarketDepthHolder = value; }
        }
        /// <summary>
        /// News and earnings maps have public setters, so outside code can replace them entirely,
        /// unlike the Added* holders.
        /// </summary>
        public Dictionary<string, ObservableCollection<NewsDataStore>> DicNewsData
        {
            get { return this.dicNewsData; }
            set { this.dicNewsData = value; }
        }
        public Dictionary<string, ObservableCollection<EarningData>> DicEarningsData
        {
            get { return this.dicEarningData; }
            set { this.dicEarningData = value; }
        }
        /// <summary>
        ///  Returns dictionary of MF Market Watch data
        /// </summary>
        public Dictionary<string, MFTick> AddedMFMarketWatch
        {
            get { return this.mfMarketWatchHolder; }
            private set { this.mfMarketWatchHolder = value; }
        }
        /// <summary>
        /// Returns the Added Scrips data
        /// </summary>
        public List<Tick> AddedTicks
        {
            get { return this.addedTicks; }
            private set { this.addedTicks = value; }
        }


        #endregion Properties

        #region Memeber Functions

        /// <summary>
        /// Byte queues for deferred scrip master download and processing; like the other queues
        /// they are null until created.
        /// </summary>
        private CQueue<byte[]> DefferedScripMasterDataDownload;
        private CQueue<byte[]> DefferedScripMasterDataProcess;
        #region abstract classes
        /// <summary>
        /// Subclasses implement these to save, load and parse scrip master data in three input
        /// forms: string arrays, a newer string array layout, and FeedStructures.ScripDetails
        /// records.
        /// </summary>
        public abstract void ThreadProcessReserved();
        public abstract void SerializeScripMasterData(string fileName);
        public abstract ScripMasterSerialize DeSerializeScripMasterData(string fileName);
        public abstract void ParseScripMasterData(string[] data);
        public abstract void ParseScripMasterDataNew(string[] data);
        public abstract void ParseScripMasterDataNewByte(FeedStructures.ScripDetails scripDetail);
        #endregion

        #region all public events
        public event OnHeckylDataUpdatedHandler OnHeckylDataUpdated;
        /// <summary>
        /// Raise helpers invoke the event only when at least one handler is subscribed, so raising
        /// with no subscribers is a no-op rather than a null dereference.
        /// </summary>
        private void RaiseOnHeckylDataUpdated(List<NewsDataStore> e)
        {
            if (OnHeckylDataUpdated != null)
                OnHeckylDataUpdated(e);
        }
        public event OnHeckylUpdateInMwHandler OnHeckylUpdateInMw;
        private void RaiseOnHeckylUpdateInMw(Tick e)
        {
            if (OnHeckylUpdateInMw != null)
                OnHeckylUpdateInMw(e);
        }
        /// <summary>
        /// These events are declared without raise helpers in this code, so only members of
        /// FeedExchange can fire them.
        /// </summary>
        public event OnMasterVersionHandler OnMasterVersionUpdate;
        public event OnBasicMarketSummaryCompletedHandler OnBasicMarketSummaryCompleted;
        public event OnBasicMarketSummaryCompletedHandlerByte OnBasicMarketSummaryCompletedByte;
        public event OnErrorMessageHandler OnErrorMessage;
        public event OnAdvMarketSummaryCompletedHandlerByte OnAdvMarketSummaryCompletedByte;

        #endregion all public events
        #endregion

        /// <summary>
        /// A public Action field rather than an event, so any holder can invoke it or replace every
        /// subscriber with one assignment; it is null until set.
        /// </summary>
        public System.Action<List<Tick>, TTModules> OnMultipleScripsTickResponse;

        private Dictionary<string, int> dicScripTest = new Dictionary<string, int>();

        /// <summary>
        /// Static, so a single callback is shared by every FeedExchange instance, and setting it
        /// from one feed replaces it for all.
        /// </summary>
        public static Action<object> OnSecondaryFeedMap;

        public bool IsAccessable;

        /// <summary>
        /// Public counter of completed scrip master work; it starts at zero.
        /// </summary>
        public int ScripMasterCompletedCount;
        /// <summary>
        /// Holds a long per enum exchange code; it starts empty.
        /// </summary>
        Dictionary<Constants.ExCode, long> lackTask = new Dictionary<Constants.ExCode, long>();

        /// <summary>
        /// Export list and added-scrip list are created at declaration, so they are usable from
        /// construction.
        /// </summary>
        ExportToExcelFeedList feedListForExportToExcel = new ExportToExcelFeedList();
        List<string> addedScripList = new List<string>();
    }
}
