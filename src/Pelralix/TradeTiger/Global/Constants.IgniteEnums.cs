/*
 * Defines the numeric enumerations shared across the program: action codes, access-module
 * identifiers, object types, ordered field keys for call, hit-list, zone and option-call records,
 * alert and trigger kinds, and strategy lookups. None of them holds state or logic; what matters
 * is the integer behind each name. Many of the enums give two names to one value. In several, the
 * values come only from declaration order, so adding, removing or moving a member changes every
 * later implicit value.
 */
using System.ComponentModel;
using System;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// Values start at 1, so default(eCRUD) is 0 and matches no member. ADD, DELETE and UPDATE
        /// are aliases sharing the values of Add, Delete and Update, so either spelling parses to
        /// the same value, while ToString on a shared value may return either name. ADDED, Create
        /// and INSERT carry their own values 4, 5 and 6.
        /// </summary>
        public enum eCRUD
        {
            Add = 1,
            Update = 2,
            Delete = 3,
            ADD = Add, ADDED = 4, Create = 5, DELETE = Delete, INSERT = 6, UPDATE = Update
        }

        /// <summary>
        /// Only the aliases have initializers, so values follow declaration order, from GetLatest =
        /// 0 through SendAlltoBulkOrder = 21 and BasketOrderLimit = 22. After an alias such as
        /// DpTransfer = DP_Transfer (29), the next implicit member continues from the alias's
        /// value, so ExportReport is 30. A member inserted anywhere but the end shifts every value
        /// after it.
        /// </summary>
        public enum eUserAction
        {
            GetLatest,
            CancelAll,
            OrderDetail,
            TradeDetail,
            TrailDetail,
            Refresh,
            RightGetLatest,
            RightCancelAll,
            RightOrderDetail,
            RightTradeDetail,
            RightTrailDetail,
            VLogger,
            DptoMargin,
            MargintoDP,
            BigtoInvest,
            ExchangeTransfer,
            SaveLayout,
            RemoveLayout,
            SaveReport,
            DptoMargin_EMF,
            SendThistoBulkOrder,
            SendAlltoBulkOrder,
            BasketOrderLimit, CLOSEALL, CashOrderLimit, ColumnOrderLayout, ColumnStyleUpdate, CustomizedColumns, DATE_CHANGED, DP_Transfer,
            /// <summary>
            /// DPtoMargin and DpTransfer are aliases of DptoMargin (12) and DP_Transfer (29), not
            /// new actions.
            /// </summary>
            DPtoMargin = DptoMargin, DpTransfer = DP_Transfer, ExportReport, ExportToExcel, GridRestoreLayoutFromFile, GridSaveLayoutFromFile, INIT_LOAD, InvestmentTransferOpen,
            IsSaving, LOSS_BUY_SELL_OPEN_LAYOUT, MarginToDP = MargintoDP, ORDEROPTION, PlaceOrder, RESET_DEFAULT_LAYOUT, RefreshReport, ReportCancelAllPending,
            ReportGetLatest, ReportGridChanged, ReportLayoutRemove, ReportLayoutSave, ReportOrderDetails, ReportSave, ReportTradeDetails, RestoreLayout,
            SAVE_REPORT = SaveReport, SYNCHRONIZE, SaveOpen, SetdefaultOpen, SynchronizeBeneToMargin, SynchronizeCashReportWindow, SynchronizeDPToMargin, TRADEDETAILS,
            TRLDETAILS, UpdateLastReportHistoryEntryList, dptomarginOpen, lesstomarginOpen, margintodpOpen
        }

        /// <summary>
        /// Numbering starts at API = 1, so 0 names no module. The members after XLTOptions = 35
        /// have no initializer and take 36 through 52 in order (TZICandle 36, IgniteScanner 43,
        /// TrendingOI 52), which is why the explicit run resumes at ACCESS_MODULE_ALERTTOTRADE =
        /// 53. Inserting a member in that implicit block would push TrendingOI onto 53 and overlap
        /// the explicit values.
        /// </summary>
        public enum eAccessModule
        {
            API = 1,
            RelativeStrength = 2,
            OptionChain = 3,
            OneClickAdv = 4,
            OneClickBasic = 5,
            AdvanceWatchList = 6,
            ActionWatch = 7,
            TickQuery = 8,
            OptionCalc = 9,
            SpanCalc = 10,
            PriceAlert = 11,
            Scanner = 12,
            HotList = 13,
            OTA = 14,
            StatergyWatch = 15,
            TradePlan = 16,
            Ignite = 17,
            AlertToTrade = 18,
            Chart = 19,
            XLTIVAnalysis = 20,
            DemandSupplyStudy = 21,
            ThreeLevelZZSemafor = 22,
            AdvancedOptionChain = 23,
            ATCStrategy = 24,
            SnapToExcelWithOrder=25,
            HeatMap = 26,
            XLTZoneAnalysis = 27,
            AmiBrokerBridge = 28,
            StockInvestor = 29,
            PEBand = 30,
            StockView = 31,
            SmartSearch=32,
            UserAPI=33,
            XLT=34,
            XLTOptions=35,
            TZICandle,
            TradeHunter,
            LevelHunter,
            TradingIdeas,
            TrendIndicator,
            BasingCandle,
            DemandSupplyZone,
            IgniteScanner,
            AdvNinetyDayIntraDayChart,
            AdvRiskPosAnalyze,
            AdvDATR,
            AdvTradingPlan,
            EzyOption,
            CaveatScanner,
            DATRScanner,
            OISupportResistance,
            TrendingOI,
            /// <summary>
            /// The explicit values from here continue from 53 to 254. IGNITE, IGNITE_SCANNER,
            /// Ignite_Scanner, IgniteLevels, LEVELHUNTER, OPTION_CHAIN, TradeHunterCalls,
            /// TradeHunterLevelWatch and XLT_OPTIONS are aliases of earlier members rather than new
            /// values; for example, both scanner spellings equal IgniteScanner, which is 43.
            /// </summary>
            ACCESS_MODULE_ALERTTOTRADE = 53, ACTIVE_WATCH = 54, AF = 55, ALGO = 56, ALGOEngine = 57, ANGEL_ENT = 58, ANGEL_ONE_OR_CAPRI_GLOBAL_BASIC = 59, ATC_Alerts = 60,
            AddStrategyScrip = 61, AdvanceOptionChain = 62, AdvanceWatch = 63, AdvancedChart = 64, AdvancedMMI = 65, AdvancedOI = 66, Algo_Trading = 67, Analytical = 68,
            AnalyzerChart = 69, BFTRENKO = 70, BidAsk = 71, BoringTrendQualifierIndicator = 72, CBLO = 73, CBR = 74, CEVEATSCANNERLEVELBREAK = 75, CEVEATSCANNERVIEWLIST = 76,
            CHART_ANALYSIS = 77, CHART_DRAW_TOOLS = 78, CHART_TOOLS = 79, CMPriceSpread = 80, CashMarketM = 81, ChartOnly = 82, ChartingTool = 83, Commodity = 84,
            Conditional_Trading = 85, DemandSupplyGraph = 86, Derivatives = 87, DynamicReport = 88, ENV = 89, EQOption = 90, E_Mail = 91, EarliestFuture = 92,
            Elite = 93, Enum_OptionChain = 94, EqIgnite = 95, EqXlt = 96, Equity = 97, EquityTrading = 98, FNO = 99, Fibonacci = 100,
            FundamentalResearch = 101, Futures = 102, FuturesAndOptionsM = 103, FuturesTrading = 104, Graph = 105, HITLISTS = 106, HMASter = 107, HOPro = 108,
            HeikenAshiChart = 109, Helpline = 110, HighLow = 111, IGCallChart = 112, IGNITE = Ignite, IGNITE_ADD_RISK_MODULE = 113, IGNITE_ALERT = 114, IGNITE_CALL_PERFORMANCE = 115,
            IGNITE_CHART = 116, IGNITE_CL_EQTY_INTRADAY = 117, IGNITE_FUT_ADD_RISK_MODULE = 118, IGNITE_HITS = 119, IGNITE_LEVELS = 120, IGNITE_OPT_ADD_RISK_MODULE = 121, IGNITE_PREMIUM = 122, IGNITE_REMOVE_RISK_MODULE = 123,
            IGNITE_SCANNER = IgniteScanner, IGNITE_SETUP = 124, INTRADAY_MASTER_TREND = 125, IgniteBuyFinger = 126, IgniteCall = 127, IgniteDataFeed = 128, IgniteDesktop = 129, IgniteDesktopOut = 130,
            IgniteF_O = 131, IgniteHitlist = 132, IgniteLevels = IGNITE_LEVELS, IgniteToolBar = 133, Ignite_BOND = 134, Ignite_FD = 135, Ignite_Scanner = IgniteScanner, Ignite_TBILL = 136,
            IndicesLimitOrder = 137, IndividualCalls = 138, International = 139, IntradayChartHistory = 140, Intraday_MPP = 141, InvestmentIdeas = 142, KEYLEVELS = 143, Key21 = 144,
            LEVELHUNTER = LevelHunter, LiquidityBooster = 145, LiveLogChart = 146, MF = 147, MFOrder = 148, MFOrderReport = 149, MWActiveTrading = 150, ManagerView = 151,
            MarketData = 152, MarketScan = 153, MarketWatch = 154, MarketWatchDepth = 155, MentorChart = 156, Messenger = 157, MiniChart = 158, Module43 = 159,
            MutualFund = 160, NOW_OPERATIONS = 161, NxtTrendXLT = 162, OPERATIONS = 163, OPTIONSSPECIAL = 164, OPTION_CHAIN = OptionChain, OptionCalculator = 165, OptionStrategy = 166,
            OptionsTrader = 167, OrderIgnite = 168, PARAMETERS = 169, PLReport = 170, POSITION_LONG_TARGET_2 = 171, POSITION_SHORT_TARGET_1 = 172, PelraLixTrader = 173, PerformanceReport = 174,
            PopUpIgniteAlert = 175, PortfolioToPositionSheet = 176, PriceActionAnalyser = 177, PriceShockers = 178, ProAccess = 179, ProDesk = 180, RCAS = 181, RETRIEVE_PE_BAND = 182,
            RMIntradayPermission = 183, Radar = 184, RealisedProfitLossSummary = 185, ResearchModule = 186, ResearchPro = 187, RiskManagement = 188, SProUnAuthBasketOrders = 189, SProUnAuthSingleStock = 190,
            STOCKVIEW_TERMINAL = 191, SnapToExcel = 192, SolvetixTigerTraderToolBar = 193, SpotAndCommisoditySummary = 194, StarMFTips = 195, StockBoard = 196, StopLossAlert = 197, StrategistUser = 198,
            StrategySetting = 199, StrategyTradebook = 200, SupplyAndDemandGDI = 201, THDATRScannerRequests = 202, TOOL_ALERT_TO_TRADE = 203, TOOL_AMIBROKER_TEMPLATES = 204, TOOL_IGNITE_TRADE = 205, TOOL_IV_SCANNER = 206,
            TOOL_LEVEL_HUNTER = 207, TOOL_POSITION_PLANNER = 208, TOOL_RELATIVE_STRENGTH = 209, TOOL_TRADE_HUNTER = 210, TRADEHUNTERLEVELWATCH = 211, TRADE_HUNTER_CALLS = 212, TRADE_HUNTER_CAVEAT_SCANNER = 213, TS = 214,
            TZI = 215, TZIntradayChart = 216, Target = 217, TechnicalDrawingTools = 218, TechnicalResearch = 219, Technical_Model_Algo = 220, ToolAlert = 221, TradeHunterCallWatch = 222,
            TradeHunterCalls = TRADE_HUNTER_CALLS, TradeHunterCeveatScan = 223, TradeHunterLevelWatch = TRADEHUNTERLEVELWATCH, TradeHunterScanner = 224, TradeTiger_Ignite = 225, TwoStrokeTool = 226, UpdateSecCode = 227, ValuePricing = 228,
            XBR = 229, XLTCallWatch = 230, XLTLite = 231, XLTPro = 232, XLTUser = 233, XLT_COSTAR = 234, XLT_GENERATE_CALLS = 235, XLT_IGNITE_CHART = 236,
            XLT_MAK_CHART = 237, XLT_OPTIONS = XLTOptions, XLT_TO_UPDATE_CHART = 238, XltOption = 239, XltOverlay = 240, XltPicks = 241, alphaScreenCash = 242, alphaScreenCurrency = 243,
            alphaScreenfno = 244, de_Ignite_Scanner_UPR = 245, eTHCalls = 246, eTHCallsPremiumLevel = 247, HotCall = 248, Cockpit = 249, MOD_PowerTrader = 250, MOD_Scanner = 251,
            IgniteHitListSecurityType = 252, IgniteCalls = 253, XLTCalls = 254
        }
        
        /// <summary>
        /// Object type
        /// Order =1
        /// Trade =2 
        /// SpreadOrder =3
        /// RMSConf =4
        /// </summary>
        public enum objecttype : uint
        {
            Order = 1,
            Trade = 2,
            SpreadOrder = 3,
            RMSConf = 4,
            /// <summary>
            /// RMSORDCOMM and the two SE_BBExch_RESP members extend the numbering to 5, 6 and 7.
            /// RMSconf differs from RMSConf only in case and is an alias for the same value, 4.
            /// </summary>
            RMSORDCOMM = 5, RMSconf = RMSConf, SE_BBExch_RESP_Order = 6, SE_BBExch_RESP_Trade = 7
        }



        /// <summary>
        /// All values come from declaration order, from IgcCallID = 0 through IgcModuleID = 33, so
        /// each member's number is its position in the list.
        /// </summary>
        public enum eIgniteCall
        {
            IgcCallID,
            IgcIgaAssetID,
            IgcIgtTradeID,
            IgcIgsStatusID,
            IgcCallStatusID,
            IgcExchange,
            IgcScripCode,
            IgcScripname,
            IgcReco,
            IgcCMP,
            IgcRecoPrice,
            IgcTargetOne,
            IgcTargetTwo,
            IgcStopLoss,
            IgcChartType,
            IgcTimeFrame,
            IgcInitDateTime,
            IgcUpdDateTime,
            IgcInitDate,
            IgcUpdDate,
            IgcExitPrice,
            IgcInitBy,
            IgcUpdBy,
            IgcMsg,
            IgcEntryType,
            IgcUserName,
            IgcFOScripName,
            IgcOddEnhancer,
            IgcEntryDateTime,
            IgcTOneDateTime,
            IgcTTwoDateTime,
            IgcSLDateTime,
            IgcUpdateFlag,
            IgcModuleID
        }

        /// <summary>
        /// Positions run from IgcCallID = 0 to UpdateDateTime = 11; IgcCallStatusID is 10 here, not
        /// 4 as in eIgniteCall.
        /// </summary>
        public enum eIgniteCallAlert
        {
            IgcCallID,
            LoginId,
            IsTT,
            IsSMS,
            IsEntry,
            IsTargetOne,
            IsTargetTwo,
            IsStopLoss,
            IsExitPrice,
            IsNewLog,
            IgcCallStatusID,
            UpdateDateTime
        }

        /// <summary>
        /// Shares many names with eIgniteCall, but the numbers part ways after IgcUpdDateTime (17):
        /// IgcExitPrice is 18 here and 20 there. Casting a value between the two enums therefore
        /// lands on a different field, while converting by name keeps the meaning.
        /// </summary>
        public enum eIgniteCallPerformance
        {
            IgcCallID,
            IgcIgaAssetID,
            IgcIgtTradeID,
            IgcIgsStatusID,
            IgcCallStatusID,
            IgcExchange,
            IgcScripCode,
            IgcScripname,
            IgcReco,
            IgcCMP,
            IgcRecoPrice,
            IgcTargetOne,
            IgcTargetTwo,
            IgcStopLoss,
            IgcChartType,
            IgcTimeFrame,
            IgcInitDateTime,
            IgcUpdDateTime,
            IgcExitPrice,
            IgcEntryType,
            IgcInitBy,
            IgcUsername,
            IgcLogCount
        }
        /// <summary>
        /// Values run from IgzDetailID = 0 through IgzUpdateDateTime = 8 in declaration order.
        /// </summary>
        public enum eIgniteDSZone
        {
            IgzDetailID,
            IgzIgcCallID,
            IgzZoneName,
            IgzTrdType,
            IgzPriceOne,
            IgzPriceTwo,
            IgzStartDate,
            IgzEndDate,
            IgzUpdateDateTime 
        }

        /// <summary>
        /// Values 0 to 18 come from position. IghStatusID is 3 here but 8 in eIgniteHitListAlert,
        /// so a cast between the two enums changes the meaning.
        /// </summary>
        public enum eIgniteHitList
        {
            IghHitListID,
            IghIgtTradeID,
            IghIgaAssetID,
            IghStatusID,
            IghExchange,
            IghScripCode,
            IghScripname,
            IghCMP,
            IghChartType,
            IghUserName,
            IghMsg,
            IghRemarks,
            IghInitDateTime,
            IghUpdDateTime,
            IghInitDate,
            IghUpdDate,
            IghInitBy,
            IghUpdBy,
            IghUpdateFlag
        }

        public enum eIgniteHitListAlert
        {
            IghHitListID,
            LoginId,
            IsTT,
            IsSMS,
            IsDzOne,
            IsDzTwo,
            IsSzOne,
            IsSzTwo,
            IghStatusID,
            UpdateDateTime
        }
        /// <summary>
        /// Explicit values run from 0 to 7, and IgniteCall = 0 makes it the default value.
        /// </summary>
        public enum eIgniteProductType
        {
            IgniteCall=0,
            IgniteHitList=1,
            Call = 2, Currency = 3, Equity = 4, IGNITE_ONLY = 5, Index = 6, TOOL_TIP = 7
        }
        /// <summary>
        /// Values run from IgtlLogID = 0 to IgtlLogDetail = 4 by position.
        /// </summary>
        public enum eIgniteTradeLog
        {
            IgtlLogID,
            IgtlIgcCallID,
            IgtlLogDate,
            IgtlLogDateTime,
            IgtlLogDetail
        }
        /// <summary>
        /// Values run from IghdDetailID = 0 to IghdUpdateFlag = 11. The first six positions line up
        /// with eIgniteDSZone's zone fields, but at 6 this enum has IghdColor where that one has
        /// IgzStartDate.
        /// </summary>
        public enum eIgnitehitListDetail
        {
            IghdDetailID,
            IghdIghHitListID,
            IghdZoneName,
            IghdTrdType,
            IghdPriceOne,
            IghdPriceTwo,
            IghdColor,
            IghdToolTip,
            IghdStartDate,
            IghdEndDate,
            IghdUpdateDateTime,
            IghdUpdateFlag
        }
        /// <summary>
        /// Values run from IsCompareClick = 0 through PressedButton_Get = 10 by position.
        /// </summary>
        public enum eRSUserAction
        {
            IsCompareClick,
            IsRightClick ,
            IsExporttoCsv ,
            IsOptionChanged, 
            Back, Change, Click, Export_CSV, HitGo, Perc_Chg_Checked_Clicked, PressedButton_Get

        }
        /// <summary>
        /// Messanger 0, Researchcall 1 and Ignite 2 come from position, then ATC jumps to 4 and
        /// StockView is 5. As a result, 3 names no source and Enum.IsDefined returns false for it.
        /// </summary>
        public enum eRecommendedSource
        {
            Messanger,
            Researchcall,
            Ignite,
            ATC=4,
            StockView = 5
            
        }
        /// <summary>
        /// Values run from CmsgId = 0 to Mapping = 23; the trailing comma after Mapping is legal
        /// and adds no member.
        /// </summary>
        public enum eCenMsg
        { 
            CmsgId,
            CmsgName,
            FeatureId,
            ActivityId,
            Objective,
            MainUrl,
            HtmlPlaceholder,
            PixelSize,
            ToolBarText,
            ServerID,
            StartDate,
            EndDate,
            Interval,
            IntervalDays,
            Frequency,
            MaxFrequency,
            FrequencyReloader,
            StartTime,
            EndTime,
            IsExcludeVolatileTimings,
            CreatedDateTime,
            UpdatedDateTime ,
            IsActive,
            Mapping, 
        }

        /// <summary>
        /// Values come from position: IndexCode = 0 to change = 8, then OnLogger 9 and
        /// OnWorldIndicesRequest 10.
        /// </summary>
        public enum WorldIndices
        {
            IndexCode,
            Indexname,
            IdxDate,
            IdxTime,
            LTP,
            high,
            Low,
            Open,
            change,
            OnLogger, OnWorldIndicesRequest
        }

        /// <summary>
        /// SaveLayout and RemoveLayout take 3 and 4 from position, and ImportOrder = 5 states the
        /// value it would have had anyway. A member added before ImportOrder without changing that
        /// 5 would therefore duplicate it.
        /// </summary>
        public enum eBulOrderUserAction
        {
            IsLoadFile = 0,
            IsGenerateFile = 1,
            IsTemplateCreated = 2,
            SaveLayout,
            RemoveLayout,
            ImportOrder = 5
        }

        /// <summary>
        /// The Description attribute holds display text that TypeDescriptor or reflection can read.
        /// Values 1 to 4 match the first four members of ZAlertType, so the same number means the
        /// same alert in both enums.
        /// </summary>
        public enum ZAlertTypeWithouTouch
        {
            [Description("Alert 1")]
            Alert1 = 1,

            [Description("Alert 2")]
            Alert2 = 2,

            [Description("Alert 3")]
            Alert3 = 3,

            [Description("Breakout")]
            Breakout = 4
        }
        
        /// <summary>
        /// PercentageAlert, RangeAlert and SingleAlert (5 to 7) carry no Description, so code
        /// reading the attribute finds none for them and gets only the member name.
        /// </summary>
        public enum ZAlertType
        {
            [Description("Alert 1")]
            Alert1 = 1,
            
            [Description("Alert 2")]
            Alert2 = 2,
            
            [Description("Alert 3")]
            Alert3 = 3,
            
            [Description("Breakout")]
            Breakout = 4,
            PercentageAlert = 5, RangeAlert = 6, SingleAlert = 7

        }

        /// <summary>
        /// Values 10 and 11 do not overlap ZAlertType's 1 to 7, and only PriceCrossDistalLine has a
        /// Description.
        /// </summary>
        public enum ZBreakOut
        {
            [Description("Price Cross Distal Line")]
            PriceCrossDistalLine = 10,
            Breakout = 11
        }

        /// <summary>
        /// Explicit values run from 1 to 8, so 0 names no entry.
        /// </summary>
        public enum eStrategyCore
        {
            AssetExchangeDetail=1,
            StrategyGroup=2,
            Product=3,
            CallStatus=4,
            StrategyExchangeMap = 5, StrategyStatusMaster = 6, TickSizeMaster = 7, TradeMaster = 8
        }


        /// <summary>
        /// Values run from LineType = 0 to MapLineType = 17 by position.
        /// </summary>
        public enum ZoneToolKey
        {
            LineType,
            GraphName,
            LineName,
            StartDateTime,
            StartTime,
            StartPrice,
            EndDateTime,
            EndTime,
            EndPrice,
            RightExtn,
            LeftExtn,
            Time,
            EntryVal,
            StopLossVal,
            TargetVal,
            Mode,
            CallId,
            MapLineType
        }


        /// <summary>
        /// None = 0 is the default value. EntryPrice 1 through SupplyTwo 10 come first, followed by
        /// the named call kinds from AskMoveCall 11 to TrippleDimondCall 20.
        /// </summary>
        public enum eTrigger
        {
            None,
            EntryPrice,
            TargetOne,
            TargetTwo,
            StopLoss,
            NewLog,
            ExitPrice,
            DemandOne,
            DemandTwo,
            SupplyOne,
            SupplyTwo,
            AskMoveCall, BigBull, Bonanza, DiamondHeatCall, DimondBonanza, DimondCall, HeatCall, MajesticDimondCall,
            Solgama, TrippleDimondCall
        }

        /// <summary>
        /// Values run from CallId = 0 through ModuleID = 37 by position, with CallVersion at 32,
        /// between UpdDateTime and ExitPrice.
        /// </summary>
        public enum eXltOptCall
	    {
		    CallId,
		    ExchangeID,
		    ScripCode,
		    ScripName,
		    StrategyID,
		    DetailStatusID,
		    OutlookID,
		    ShortTermTrendID,
		    LongTermTrendID,
		    CallStatusID,
		    CallName,
		    VolZone,
		    LTPrice,
		    CallEntryDate,
		    RecoPrice,
		    Target1,
		    Target2,
		    UpperStopLoss,
		    LowerStopLoss,
		    Quantity,
		    EntryType,
		    ExitType,
		    ProfitLoss,
		    EntryDate,
		    RemarkId,
		    Description,
		    InitiatedBy,
		    UpdatedBy,
		    InitDate,
		    UpdateDate,
		    InitDateTime,
		    UpdDateTime,
            CallVersion,
		    ExitPrice,
		    ChartType,
		    TimeFrame,
		    LogText,
		    ModuleID
	    }

	    /// <summary>
	    /// A shorter list that reuses eXltOptCall names at different numbers: VolZone is 8 here and
	    /// 11 there, and ModuleID is 17 versus 37.
	    /// </summary>
	    public enum eXltOptCallPerformance
	    {
		    CallId,
		    ExchangeID,
            ScripCode,
		    ScripName,
		    StrategyID,
		    DetailStatusID,
		    OutlookID,
		    CallStatusID,
            VolZone,
		    RecoPrice,
		    UpperStopLoss,
            LowerStopLoss,
		    ProfitLoss,
		    InitiatedBy,
		    InitDateTime,
		    UpdDateTime,
		    ExitPrice,
		    ModuleID
	    }

        

    }
}
