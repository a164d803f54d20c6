/*
 * Declares the shared value sets of the client as enums nested in Constants, covering server
 * kinds, settings keys, exchange codes, chart studies and drawing tools, alert keys, user roles,
 * login, socket and market statuses, and the numeric transaction codes exchanged with the trade
 * server. Because Constants is partial, these enums sit beside any other partial declarations of
 * the class and are reached as Constants.Server, Constants.TradeRequestTranCode and so on. Many
 * members carry explicit numbers, and many extra spellings are declared as aliases equal to an
 * earlier member, so one number is often reachable under several names and those names are the
 * same value at run time.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// Feed is 0 and each later name without an initializer takes the previous member's value
        /// plus one, so ORDER is 9, Order is an alias of 9, and Primary continues from that alias
        /// as 10, up to UnLocking at 14; inserting a name before the end renumbers every implicit
        /// member after it.
        /// </summary>
        public enum Server
        {
            Feed, Trade,
            Algo, CAP, FO, MCX, MCX_SX, MainServer, NSE_MCX, ORDER,
            /// <summary>
            /// Order and ORDER are one value, so comparing either against a Server variable gives
            /// the same result, and ToString on that value may return either name.
            /// </summary>
            Order = ORDER, Primary, RISKSERVER, TRADETIGER, TTServer0, UnLocking
        }
        /// <summary>
        /// No is 0 and Yes is 1, so a default or zero-initialised field of this type reads as No.
        /// </summary>
        public enum ServerResponseStatus
        {
            No, Yes
        }
        /// <summary>
        /// Numbered 0 to 5 explicitly, from UniquID to Percentage, so the members can be reordered
        /// in source without changing any number; compare TriggerAlertResponse, where GraphKey and
        /// ToolKey are 11 and 12 instead of 1 and 2.
        /// </summary>
        public enum SetAlertResponse
        {
            UniquID = 0, GraphKey = 1, ToolKey = 2, PriceCondition = 3,
            ToolCondition = 4, Percentage = 5
        }
        /// <summary>
        /// The first seven members, 0 to 6, carry a DescriptionAttribute whose text can be read by
        /// reflection for display, for example "Equity Futures" for EquityFutures; the members from
        /// Commodity at 7 to BSE_EXPIRY at 14 have no such attribute, so an attribute lookup on
        /// them finds nothing.
        /// </summary>
        public enum SettingsExchanges
        {
            [System.ComponentModel.Description("Equity")]
            Equity = 0,
            [System.ComponentModel.Description("Equity Futures")]
            EquityFutures = 1,
            [System.ComponentModel.Description("Equity Options")]
            EquityOptions = 2,
            [System.ComponentModel.Description("Commodities")]
            Commodities = 3,
            [System.ComponentModel.Description("Currency Futures")]
            CurrencyFutures = 4,
            [System.ComponentModel.Description("Currency Options")]
            CurrencyOptions = 5,
            /// <summary>
            /// Here the description text is identical to the member name, unlike the spaced labels
            /// above it.
            /// </summary>
            [System.ComponentModel.Description("IncrementValue")]
            IncrementValue=6,
            /// <summary>
            /// Commodity at 7 and Commodities at 3 are distinct values despite the similar names,
            /// so they do not compare equal.
            /// </summary>
            Commodity = 7, Internal = 8,
            // The order settings window's tab names (OrderSettings.SelectFocusedExchangeTab).
            NSE = 9, BO_NSE = 10, COM = 11, COM_EXPIRY = 12, BSE = 13, BSE_EXPIRY = 14
        }

        /// <summary>
        /// Every member from All at 0 to WindowLoaded at 28 has an explicit number, with no gaps
        /// and no aliases, so each number names exactly one member and reordering the source
        /// changes nothing.
        /// </summary>
        public enum SettingsFile
        {
            All = 0,
            General = 1,
            MktWatch = 2,
            DynamicReport = 3,
            Ignite = 4,
            Research = 5,
            Admin = 6,
            AlertToTrade = 7,
            Messsenger = 8,
            Shorcuts = 9,
            LayOut = 10,
            NewsAndEvents = 11,
            /// <summary>
            /// The members from 12 on continue the count after NewsAndEvents at 11; some resemble
            /// earlier ones, such as GeneralSettings at 15 against General at 1 or NewsnEvents at
            /// 19 against NewsAndEvents at 11, yet they are separate values.
            /// </summary>
            ADD_DELETE_OVERALLBAR = 12, AdminSetting = 13, DynamicReportSettings = 14, GeneralSettings = 15, LayoutConfig = 16, MarketSettings = 17, MarketWatchSorted = 18, NewsnEvents = 19,
            ResearchSetting = 20, ResearchSettings = 21, SHOW_RESEARCH_MODULE = 22, SaveMarketWatchSettings = 23, ShortcutSettings = 24, Style = 25, TOGGLE_OVERALLMARKETBARVISIBILITY = 26, WindowClosed = 27,
            WindowLoaded = 28
        }

        /// <summary>
        /// Numbering starts at NC = 1 and ends at RM = 10, so no member is 0: default(ShortExCode)
        /// and a cast of 0 are unnamed values, which Enum.IsDefined reports as false and ToString
        /// prints as the bare number.
        /// </summary>
        public enum ShortExCode
        {
            NC = 1, NF = 2, BF = 3, BC = 4, NX = 5, MX = 6, MF = 7,
             GE = 8, RN = 9, RM = 10
        }
        /// <summary>
        /// Backed by a 16-bit short rather than int, so converting to or from an int needs an
        /// explicit cast; the implicit count puts ROWDELETED at 0, NONE at 6 and Symbol at 7, so a
        /// zero value means ROWDELETED rather than NONE.
        /// </summary>
        public enum SnapXL : short
        {
            ROWDELETED, COLUMNDELETED, ROWCOPIED, COLUMNCOPIED, CELLCOPIED, CELLPASTED, NONE,
            Symbol
        }
        /// <summary>
        /// Success is 0 and INFFileTooLong 700, the four connection failures carry the large
        /// numbers written here, and the upper-case NOERROR and WSA names are aliases of those
        /// members, so for example WSAECONNREFUSED and ConnectionRefused are both 10061 and compare
        /// equal.
        /// </summary>
        public enum SocketErrorCode
        {
            Success = 0,
            INFFileTooLong = 700,
            RemoteHostUnReachable = 10060,
            ConnectionRefused = 10061,
            ConnectionResetByPeer = 10054,
            NoRouteToHost = 10065,
            /// <summary>
            /// SOCKERRFSSERVERERROR is the only name on this line with a number of its own, 10067;
            /// the others reuse earlier members, WSAETIMEDOUT taking RemoteHostUnReachable's 10060.
            /// </summary>
            NOERROR = Success, SOCKERRFSSERVERERROR = 10067, WSAECONNREFUSED = ConnectionRefused, WSAECONNRESET = ConnectionResetByPeer, WSAEHOSTUNREACH = NoRouteToHost, WSAETIMEDOUT = RemoteHostUnReachable
 
        }

        /// <summary>
        /// Unknown is -1, but default(Status) is 0, which is PreOpen, so a field never assigned
        /// reads as PreOpen rather than Unknown.
        /// </summary>
        public enum Status
        {
            Unknown = -1,
            PreOpen = 0,
            Open = 1,
            Closed = 2,
            AHOpen = 3,
            /// <summary>
            /// Close and CLOSE share 5 while Closed and CLOSED share 2, so Close and Closed are
            /// different values; HOLIDAY through NormalMarket take 6 to 9 of their own.
            /// </summary>
            Blank = 4, CLOSE = 5, CLOSED = Closed, Close = CLOSE, HOLIDAY = 6, HalfDayOpen = 7, None = 8, NormalMarket = 9,
            /// <summary>
            /// OPEN is Open's 1 and Pre_Open is PreOpen's 0, while O has its own 10, so O and Open
            /// do not compare equal; the remaining names on this line count up to WEEKEND at 15.
            /// </summary>
            O = 10, OPEN = Open, OffLine = 11, Online = 12, Pre_Open = PreOpen, Regular = 13, Undefined = 14, WEEKEND = 15
        }

        /// <summary>
        /// Backed by short and numbered implicitly from InitiateLogin at 0, so Success is the last
        /// member at 11 and a zero value means InitiateLogin; adding a member anywhere but the end
        /// changes the numbers of those after it.
        /// </summary>
        public enum StayLoginError : short
        {
            InitiateLogin,
            PasswordChanged,
            AccountLocked,
            PasswordExpired,
            AccountDeactivated,
            Authorization,
            CA, DuplicateLogin, PasswordMissMatch, RSA, RegionNotDetected, Success
        }

        /// <summary>
        /// Runs from ScripName at 1 to StockIdeaId at 9 with explicit numbers, leaving 0 unnamed;
        /// the trailing comma after the last member is allowed by C# and adds nothing.
        /// </summary>
        public enum StockIdeaResponseFields
        {
            ScripName = 1,
            RecoDate = 2,
            RecoPrice = 3,
            TargetPrice = 4,
            Call = 5,
            Status = 6,
            UpdatedDate = 7,
            Cluster = 8,
            StockIdeaId = 9,
        }

        /// <summary>
        /// Members 0 to 90 form a dense run from MovingAverage to TrendingOI; after it come further
        /// names numbered 91 to 330 and aliases that reuse a number already given, so the enum
        /// holds more names than distinct values.
        /// </summary>
        public enum StudyType
        {
            MovingAverage = 0,
            MovingAverageDouble = 1,
            BollingerBand=2,
            KnowSureThings = 3,
            MACD = 4,
            MACDH = 5,
            RateOfChange = 6,
            RelativeStrengthIndex = 7,
            Stochastic = 8,
            AverageDirectionalIndex = 9,
            AccumulationDistributionPrice = 10,
            AccumulationDistributionVolume = 11,
            AbsoluteBreadthIndex = 12,
            AdvanceDeclineLine = 13,
            AdvanceDeclineRatio = 14,
            AccumulationSwingIndex = 15,
            ADXR = 16,
            AroonOscillator = 17,
            AverageTrueRange = 18,
            BandEnvelope = 19,
            CommodityChannelIndex = 20,
            CompareChart = 21,
            CongessionIndex = 22,
            DetrendedPriceOscilator = 23,
            DeliveryPercentage = 24,
            DirectionalTrendIndex = 25,
            DonchianChannel = 26,
            EaseOfMovement = 27,
            MassIndex = 28,
            McClellanOscillator = 29,
            MoneyFlow = 30,
            OI = 31,
            OnBalanceVolume = 32,
            ParabolicSAR = 33,
            Pivot = 34,
            PriceOscillator = 35,
            StochasticFast = 36,
            StochasticSlow = 37,
            TRIX = 38,
            TrueStrengthIndex = 39,
            UlcerIndex = 40,
            UltimateOscillator = 41,
            Weighted = 42,
            WeightedClose = 43,
            WilliamsR = 44,
            Price = 45,
            PutCallRatio = 46,
            Volume = 47,
            Volatility = 48,
            AveragePR = 49,
            SuperTrend = 50,
            KeltnerChannel = 51,
            BBMACD = 52,
            XLTIVAnalysis = 53,
            ThreeLevelZZSemafor = 54,
            GannHilo = 55,
            CMO = 56,
            AGO = 57,
            HLMarker = 58,
            PriceVolumeTrend = 59,
            HeikinAshi = 60,
            BoringCandle = 61,
            DATR = 62,
            PivotStudy = 63,
            RenkoChart = 64,
            XLTZoneAnalysis = 65,
            Ichimoku = 66,
            PEBand = 67,
            ExhaustionCandle = 68,
            DeliveryQuantity = 69,
            IV = 70,
            IVSub = 71,
            IVUnSub = 72,
            MovingAverageHighLow = 73,
            ElderRayBull = 74,
            ElderRayBear = 75,
            Vortex = 76,
            StockRSI = 77,
            VWAP = 78,
            VWAPTraditional = 79,
            TZICandle = 80,
            RohitMomentum = 81,
            RohitLongMomentum = 82,
            RohitShortMomentum = 83,
            IntradayOI = 84,
            IntradayOIS = 85,
            OIGraph = 86,
            TZICandlePlus = 87,
            TrendIndicator = 88,
            OISupportResistance = 89,
            TrendingOI = 90,
            /// <summary>
            /// The appended names resume at 91 with ABI; an alias such as
            /// ACCUMULATIONDISTRIBUTIONVOLUME takes AccumulationDistributionVolume's 11, while ADX
            /// gets its own 93 and is not the same value as AverageDirectionalIndex at 9, so the
            /// two do not compare equal.
            /// </summary>
            ABI = 91, ACCUMULATIONDISTRIBUTIONVOLUME = AccumulationDistributionVolume, ADV = 92, ADX = 93, AGT = 94, ATR = 95, AccelerationBands = 96, Adx = ADX,
            Agri = 97, ArcLine = 98, Aroon = 99, AroonOscillatorStudy = 100, ArrowLine = 101, Average = 102, AverageDirectionalMovementIndex = 103, AverageSimple1 = 104,
            AverageVolume = 105, AvgTrueRange = 106, BAR = 107, BB_MACD = BBMACD, BEARISHENGULFING = 108, BULLISHENGULFING = 109, Bandwidth = 110, BarGraph = 111,
            /// <summary>
            /// CLOSE here is StudyType.CLOSE at 119, a member of this enum alone; Status.CLOSE at 5
            /// is a separate type, and the two can only be compared after a cast.
            /// </summary>
            Boilinger = 112, Bollingar = 113, BollingarBand = 114, BollingerBands = 115, BoringCandleType = 116, Broker = 117, CCI = 118, CLOSE = 119,
            CMA = 120, CMF = 121, CUSTOM = 122, Calculated = 123, CandleMarker = 124, CandleMarkerPlus = 125, CandlePattern = 126, CandleStick = 127,
            CandleStickGraph = 128, ChaikinVolatility = 129, ClusterBars = 130, CommCash = 131, CompareChartType = 132, Comparision = 133, Cross = 134, Currency = 135,
            CustomInput = 136, DC = 137, DELIVERY_NTD = 138, DMA = 139, DMI = 140, DaChart = 141, DailyATR = 142, DailyAverageRange = 143,
            /// <summary>
            /// Datr and Delivery_Percentage alias DATR at 62 and DeliveryPercentage at 24, so they
            /// carry those low numbers rather than one from the 14x run around them.
            /// </summary>
            DailyAverageTrueRange = 144, Datr = DATR, DaysHistory = 145, DeliveryQtyTradedQty = 146, Delivery_Percentage = DeliveryPercentage, Dema = 147, DetrendedOscillator = 148, DifMACD = 149,
            DifRSI = 150, DifStochastic = 151, DonChian = 152, DoubleAverage = 153, DoubleAverage1 = 154, DoubleMovingAverage = 155, DownVolume = 156, EASEOFMOVEMENT = EaseOfMovement,
            ELDERRAY = 157, EMA = 158, EOM = 159, Elder_Ray_Bear = ElderRayBear, Elder_Ray_Bull = ElderRayBull, Envelopes = 160, EquityDelivery = 161, ExhaustBollinger = 162,
            ExhaustCandleType = 163, ExhaustionCandleCalculation = 164, Exponential = 165, FNO = 166, FUTURE_OI = 167, FairValueCurrency = 168, FastStochastic = 169, FibosRetracements = 170,
            ForceIndex = 171, ForeignInvestorsParticipation = 172, FullSTO = 173, FullStochastic = 174, Fundamental = 175, FundamentalFreeFloatPlot = 176, FundamentalPBPlot = 177, FundamentalPequityPlot = 178,
            /// <summary>
            /// GannHiLo and Gann_Hilo both alias GannHilo at 55, giving three names for one value;
            /// Enum.Parse with case ignored therefore returns 55 for "gannhilo" whichever spelling
            /// it matches.
            /// </summary>
            FundamentalROCEPlot = 179, FundamentalROEPlot = 180, FutToSpotPriceDiff = 181, GannHiLo = GannHilo, Gann_Hilo = GannHilo, GetBankNifty = 182, GetSensex = 183, Graph = 184,
            GraphMaster = 185, HISTORICAL_VOLATILITY = 186, HLMarkerType = 187, HOLDING = 188, HeikenAshi = 189, HeikinAshiChart = 190, History = 191, HorizontalWeightPlot = 192,
            ICHIMOKU = Ichimoku, IIndia50Plot = 193, INDEX_MOVERS = 194, IV_MOVERS = 195, I_SMA = 196, Index = 197, Indicator = 198, IndicatorFunc = 199,
            InterestPlot = 200, KST = 201, KSTStudy = 202, Kagi = 203, KappaStick = 204, LINE = 205, Line = LINE, LinearPolynomial = 206,
            LinearRegreesion = 207, LinearRegression = 208, LinkMA_VWAP = 209, LorlafenLongMomentum = 210, LorlafenMomentum = 211, LorlafenShortMomentum = 212, MA = 213, MACDHistogram = 214,
            /// <summary>
            /// MOVINGAVERAGE, MOVING_AVERAGE and, two lines down, Moving_Average all alias
            /// MovingAverage at 0, which is also the value of default(StudyType).
            /// </summary>
            MACD_Histogram = MACDHistogram, MARKET_DEPTH = 215, MARKET_DEPTH_HORZ = 216, MFI = 217, MOMENTUM = 218, MOVINGAVERAGE = MovingAverage, MOVING_AVERAGE = MovingAverage, MTF_ZigZagSemaphore = 219,
            MUTUALF = 220, MVGAVG = 221, Ma = MA, MaRibbon = 222, Macd = MACD, MacdHistogram = MACDHistogram, MarketProfile = 223, Momentum = MOMENTUM,
            MomentumIndicator = 224, MomentumPro = 225, MoneyFlowIndex = 226, MovingAverageOfHighLow = 227, MovingAverageStudy = 228, MovingAverageType = 229, Moving_Average = MovingAverage, MvgAvg = MVGAVG,
            /// <summary>
            /// None is an ordinary member at 230, so a StudyType field that was never set holds
            /// MovingAverage, not None; OISupportresistance on this line aliases
            /// OISupportResistance at 89.
            /// </summary>
            None = 230, OBV = 231, OIKeyValue = 232, OISupportresistance = OISupportResistance, OI_PROFILE = 233, OPTION_GREEKS = 234, OpenInterest = 235, OpenInterestChange = 236,
            Open_Interest = OpenInterest, OpeningRange = 237, OverLayAverage = 238, Overlay = 239, PCR = 240, PCR_OI = 241, PCR_VOLUME = 242, PEBands = 243,
            PE_Band = PEBand, PF_OPRateofChangeBubble = 244, PF_OPRateofChangeSphere = 245, PR = 246, PSAR = 247, PVT = 248, ParabolicSar = ParabolicSAR, Parabolic_SAR = ParabolicSAR,
            PastTicks = 249, PatternFinder = 250, Pcr = PCR, PeBandType = 251, PieLine = 252, Predictor = 253, PriceChannel = 254, PriceChannelTrend = 255,
            PriceLevels = 256, PseudoColouredDarvas = 257, RBIPlot = 258, RBIRepoPlot = 259, RMI = 260, ROC = 261, ROHITLONGMOMENTUM = RohitLongMomentum, RSI = 262,
            /// <summary>
            /// Renco at 270, the next line's Renko at 271 and RenkoChart at 64 are three separate
            /// values, not aliases of one another.
            /// </summary>
            Range = 263, RangedPLine = 264, RankFunc = 265, RankFunc2 = 266, RawSelectValues = 267, Real_Mean = 268, RelativeStrengthIndexType = 269, Renco = 270,
            Renko = 271, Representative_Line = 272, RevisedKeltnerChannel = 273, Roc = ROC, Rsi = RSI, SHARE_PRICE = 274, SMA = 275, SMI = 276,
            SRLinesCalculation = 277, STOCHASTIC = Stochastic, STOCHRSI = 278, Sd = 279, Seed = 280, ServiceCharges = 281, SimpleMovingAverage = 282, SlowStochastic = 283,
            SmaId = 284, SpecialRequest = 285, StandardDeviation = 286, StfVsma = 287, StochRSI = STOCHRSI, StochasticRSI = 288, StochasticStudy = 289, StockBar = 290,
            StockPrice = 291, Sub_Chart_Indicator = 292, Subscription = 293, THREE_LEVEL_ZZ_SEMAFOR = ThreeLevelZZSemafor, TSI = 294, TSIOI = 295, TSIVolume = 296, TURNOVER_MASS_DEPLOYMENT = 297,
            TZIChartTypes = 298, Target_Study = 299, Ticks = 300, TnS = 301, TotalOI = 302, Total_OI = TotalOI, TradeViewPrice = 303, TradersDynamicIndex = 304,
            Trend = 305, TrendingOICalculation = 306, TrendingOIDataTableKey = 307, TrendingOpenInterest = 308, Trending_OI = TrendingOI, Tri = 309, Trix = TRIX, TrueRangeType = 310,
            TurnOver = 311, ULO = 312, UnSubscription = 313, UpVolume = 314, UserStudy = 315, VOLUME_MASS_DEPLOYMENT = 316, VSMA = 317, Vix = 318,
            Volume2 = 319, VolumeBars = 320, VolumeOsillator = 321, VolumeProfile = 322, VolumeStore = 323, WILLIAMS = 324, Widgets = 325, WilliamR = 326,
            /// <summary>
            /// pivot aliases Pivot at 34 and volume aliases Volume at 47, so parsing with case
            /// ignored gives the same number for either spelling; candleSticks at 330 is the
            /// highest value in the enum.
            /// </summary>
            XLTIVolatile = 327, XlDataSeriesHighLow = 328, YesterDay_Price = 329, candleSticks = 330, pivot = Pivot, volume = Volume
        }

        /// <summary>
        /// Numbered 0 to 12 explicitly, with Normal at 0 and None a separate member at 11, so a
        /// zero or default value reads as Normal rather than None.
        /// </summary>
        public enum SubProduct
        {
            Normal = 0, Scalping = 1, PMS = 2, AmiBrokerBridge = 3, 
            StrategyMarketWatch = 4,AdvanceOptionChain=5,ExcelWithOrder=6, 
            AO = 7, DayTrading = 8, Equity = 9, MIS = 10, None = 11, SnapToExcel = 12
        }
        /// <summary>
        /// Implicitly numbered None 0, NotRegister 1, RegisteredOnMode 2, RegisteredOffMode 3,
        /// Registered 4 and UnSubscribed 5; None is the default, and Registered is a value of its
        /// own, apart from both mode-specific registered states.
        /// </summary>
        public enum TOTPRegistration
        {
            None, NotRegister, RegisteredOnMode, RegisteredOffMode,
            Registered, UnSubscribed
        }
        /// <summary>
        /// Numbered implicitly in declaration order from ActionWatch at 0, so MarketWatch is 13 and
        /// StrategyMarketWatch 14; inserting or reordering a name shifts the number of every later
        /// implicit member, which matters wherever these numbers are stored or sent.
        /// </summary>
        public enum TTModules
        {
            ActionWatch, AdvMarketSummary, AddScrip, AdminReport, AWL, BulkOrder,
            Chart, ExchangeIndices, HotList, Indices, Login, MarketDepth, MarketSummary, MarketWatch, StrategyMarketWatch, MenuContainer, MFAddScrip, MFMarketWatch,
            MFOrder, MFOrderReport, OptionCalculator, OptionStationAnalysis, Order, OrderReport, PriceAlert, PingUtility, ResearchMessage, Scanner,
            ScripMasterDownloader, SpanCalculator, Graph, GraphStudies, Ticker, TickQuery, ReportCash, ReportCommodity, ReportFNO, ReportMF, UserSettings,
            VersionDownloader, Research, General, Messenger, TTAPI, OptionChain, RelativeStrength, TradeCalculator, PortFolioGreeksWatch, AdvanceOptionChain,
            StrategyMonitor, Ignite, Strategy, Ribbon, HeatMap, AmiBrokerBridge, NewsNevents, StockInvestor, SmartSearch, DOCF, StockView, UserAPI, XLT, XLTOption, TradeHunter, AggregateOI, EzyOption,CeveatScanner,DATRScanner,
            AMIBROKER_SETTING, APIServer, ActionChartHotkeys, ActionHotKeySetting, ActionMarketWatchHotkeys, AdvanceOptioChain, Alerts, All,
            Connection, DefaultView, DerivativeReport, Excel, GraphModule, HistoryTrade, HitMap, HoldingsWindow,
            /// <summary>
            /// MARKETWATCH and MARKET_WATCH take MarketWatch's number rather than counting on, so
            /// they are the same value as MarketWatch.
            /// </summary>
            IgniteHitlist, IgniteScanner, MARKETWATCH = MarketWatch, MARKET_WATCH = MarketWatch, MDReq, MW, MarketDepthControl, MarketStatistics,
            Module11, Module43, ModuleCMS, NF_SHERUAMBROKER_CONTROL, New, NewsAndEvents, OPTION_CHAIN = OptionChain, PLTPolyLine,
            QuickMultiLeg, RS, ResearchCall, SLOrder, STRATEGY_MARKETWATCH = StrategyMarketWatch, STRATEGY_SETTING, ScripDetails, SignedInClientGraph,
            SmartOption, SpreadOrder, Startup, StgyMarketWatch, StockBoardAnalyser, Stockview = StockView, StrategyChart, TBT,
            TT_ADVANCE_OC, TT_StrategyPlanner, The_Bulk_Order_Control, TickePriceTicker, TopBar, TopBarSetting, TradeHunterCaveatScanner, TradeHunterCvrScanner,
            TradeTigerClient, TradeTigerIgnite, TradeTigerRestServices, WATCH, WatchListIndiceModule, WatchListModule
        }
        /// <summary>
        /// ScripCode is fixed at 8 and the following members count on from it, so Rate is 9, Diff
        /// 10 and Quantity 11, while 0 to 7 are unnamed.
        /// </summary>
        public enum TickerQuery
        {
            ScripCode = 8, Rate, Diff, Quantity
        }

        /// <summary>
        /// SoundFileName 0, DisplayInterval 1 and RemindMe 2 are explicit, so reordering the source
        /// leaves the numbers unchanged.
        /// </summary>
        public enum ToneKey
        {
            SoundFileName = 0, DisplayInterval = 1, RemindMe = 2
        }
        /// <summary>
        /// Runs 0 to 10 without gaps and shares its first three numbers with TrenToolKey, but Price
        /// and RetracementPerc at 3 and 4 push StartDateTime to 5 here against 3 there, so a value
        /// cast from one of the two enums to the other loses its meaning.
        /// </summary>
        public enum ToolKey
        {
            LineType = 0, GraphName = 1, LineName = 2, Price = 3, 
            RetracementPerc = 4, StartDateTime=5, StartTime=6,StartPrice=7, EndDateTime=8,EndTime=9,EndPrice=10
        }

        /// <summary>
        /// General is 0 through FibonacciExtension at 10 by implicit count; FreeLine then jumps to
        /// 17, leaving 11 to 16 unnamed, the count resumes from it with DemandZone 18 up to
        /// RectangleBox 35, and from ARROW_MARKER at 36 every member carries an explicit number or
        /// is an alias.
        /// </summary>
        public enum ToolType
        {
            General, TrendLine, Retracement, Symbol, Letter, VerticalLine, HorizontalLine, Label, Signal, SignalCaption,
            /// <summary>
            /// Because the names after FreeLine are implicit, inserting one among them moves every
            /// later member up to RectangleBox by one, which would bring RectangleBox onto
            /// ARROW_MARKER's fixed 36.
            /// </summary>
            FibonacciExtension, FreeLine = 17, DemandZone, SupplyZone, Entry, Target1, Target2, Stoploss, Entry2, PitchFork, ChartBook, NewsSymbol, ChartToolBar,ChartData,FreeHand,FibFan,FibArc,MeasureTool,FibTime,RectangleBox,
            ARROW_MARKER = 36, Alert = 37, AlertArrow = 38, AlertPriceAbove = 39, AlertPriceAboveBelow = 40, Alert_1_New = 41, Arc = 42, Arcs = 43,
            Arrow = 44, ArrowUp = 45, BUYTARGET = 46, BUYZONE = 47, BidAskDepth = 48, BollingerBands = 49, Box = 50, BuyZone = BUYZONE,
            CamarrilaPivot = 51, CentralPivotRange = 52, Channel = 53, CircleZone = 54, CommonAlert = 55, CrossCurrenceTool = 56, Cursor = 57, Cycle = 58,
            DSZone = 59, DarvasBox = 60, DeliveryStop = 61, DeliveryTarget = 62, Demand = 63, DownTargetZone = 64, Dz_Latest_Rectangle = 65, EXPLICITNEWS = 66,
            EnterToolId = 67, Entry1 = 68, EntryLine = 69, EntryStopTargetLong = 70, EntryStopTargetShort = 71, EquallySpacedPriceChannel = 72, EquiChannel = 73, ExitToolId = 74,
            /// <summary>
            /// FibExtension aliases FIB_EXTENSION at 77, which is not the same value as
            /// FibonacciExtension at 10, so those two spellings do not compare equal.
            /// </summary>
            ExtendLine = 75, ExtendedLine = 76, FIB_EXTENSION = 77, FLINE = 78, FREEHANDLINE = 79, Fans = 80, FibExtension = FIB_EXTENSION, FibRetracement = 81,
            Fibonacci = 82, FibonacciArc = 83, FibonacciChannelLine = 84, FibonacciCircle = 85, FibonacciExpansionLine = 86, FibonacciExtensionLine = 87, FibonacciExtensionLineNew = 88, FibonacciFan = 89,
            FibonacciRetracement = 90, FibonacciRetracementNew = 91, FibonacciTime = 92, FibonacciTimeZone = 93, FibunicciCircle = 94, FibunicciProjection = 95, FibunicciSpeedFans = 96, FibunicciWedge = 97,
            FixedRangeVolume = 98, GannFan = 99, GannSquare = 100, GannWindow = 101, GreenZone = 102, HLine = 103, HORIZONTALLINE = HorizontalLine, HORIZONTAL_LINE = HorizontalLine,
            HitZone = 104, HorizontalLineNew = 105, HorzLine = 106, HorzResistanceLine = 107, HorzSupportline = 108, INSTRUMENT_SEARCH = 109, Ignite = 110, IgnitePreferences = 111,
            InstrumentComparisonTool = 112, LatestAlert = 113, LatestStandardAlert = 114, LetterLine = 115, LetterTool = 116, Letters = 117, Line = 118, Line_FibonacciExtension = 119,
            Line_HorizontalRay = 120, Line_ParallelChannel = 121, Line_Retracement = 122, Line_TTTrendLine = 123, LinearRegressionChannel = 124, LinearRegressionCurve = 125, LinkWindow = 126, MEASURE_PX_PRICE = 127,
            MEASURE_PX_TIME = 128, MENDZ = 129, MIRROR_1 = 130, MIRROR_10 = 131, MIRROR_2 = 132, MIRROR_3 = 133, MIRROR_HORIZ = 134, Marker = 135,
            MarketStatus = 136, Measure = 137, News = 138, None = 139, Note = 140, OHLCAlert = 141, OPPOSITEVALUECONVERTOR = 142, OffMarket = 143,
            OpenStart = 144, Option = 145, OutSideFibonanchiTime = 146, PITCHFORK = PitchFork, PartialBookProfit = 147, PositionSize = 148, PriceSymbols = 149, PriceTimePersist = 150,
            /// <summary>
            /// RECTANGLEBOX aliases RectangleBox at 35, while RECTANGLE at 152 and its later alias
            /// Rectangle are a separate value; RETRACEMENTLINE at 153 gains the aliases
            /// RETRACEMENT_LINE, ReTracementLine, RetracementLine and retracementline.
            /// </summary>
            ProfitStop = 151, RECTANGLE = 152, RECTANGLEBOX = RectangleBox, RETRACEMENTLINE = 153, RETRACEMENT_LINE = RETRACEMENTLINE, RLine = 154, ROUNDEDRECTANGLE = 155, RSI = 156,
            RSZone = 157, RangeZoneReactDown = 158, RangeZoneReactUp = 159, Ray = 160, RayLine = 161, RayLineNew = 162, RayTrendLine = 163, ReTracement = Retracement,
            ReTracementLine = RETRACEMENTLINE, Recommended = 164, RectBox = 165, RectTrendLine = 166, RectZone = 167, Rectangle = RECTANGLE, RectangleTool = 168, RedZone = 169,
            RegressionChannel = 170, ResistancZone = 171, ResistanceLine = 172, ResistanceZone = 173, Ret = 174, RetraceLine = 175, RetraceMentTrendLine = 176, RetracementLine = RETRACEMENTLINE,
            /// <summary>
            /// STOPLOSS and, on the next line, StopLoss both alias Stoploss at 23, while
            /// StopLossToolId is a distinct 184.
            /// </summary>
            Rtl = 177, SELLZONE = 178, SQUARESHAPE = 179, STOPLOSS = Stoploss, SellZone = SELLZONE, Shape_Ellipse = 180, Shape_Rectangle = 181, SimpleChannel = 182,
            StdDevChannel = 183, StopLoss = Stoploss, StopLossToolId = 184, Supply = 185, SupportLine = 186, SupportZone = 187, SymbolLine = 188, Symbols = 189,
            Sz_Latest_Rectangle = 190, TARGET1NEW = 191, TARGET1_PATTERN = 192, TARGET2_PATTERN = 193, THIndicativeZoneRectangle = 194, THStoplossLine = 195, THTarget1Line = 196, THTarget2Line = 197,
            /// <summary>
            /// TRENDLINE and TREND_LINE alias TrendLine at 1, as Trendline and trendline do further
            /// down; TLine, TTLINE and TTTrendLine keep numbers of their own.
            /// </summary>
            THZoneRectangle = 198, TLine = 199, TRENDLINE = TrendLine, TREND_LINE = TrendLine, TRIANGLEDOWNSHAPE = 200, TTClear = 201, TTLINE = 202, TTTrendLine = 203,
            TTTrendLineAlert = 204, TT_TOOL_ZONE_RECTANGLE_UNLIMITED = 205, Target = 206, Target1Long = 207, Target1Short = 208, Target1ToolId = 209, Target2Long = 210, Target3 = 211,
            Target4 = 212, Target5 = 213, TargetFibonacciExpansionLine = 214, TargetHorizontalLine = 215, TargetPriceandVolume1 = 216, TargetPriceandVolume2 = 217, TargetPriceandVolume3 = 218, TargetRetraceLine = 219,
            TargetZone1 = 220, TargetZone2 = 221, Text = 222, TextFut = 223, TickPersist = 224, TiggerLetter = 225, TiggerSymbol = 226, TiggerVerticalLine = 227,
            Time = 228, TimeCycle = 229, TimeVolumePeristence = 230, TradeAlert = 231, TradeAlertLevel = 232, TradeLineBidPrice = 233, TradeLineProfit = 234, TradeLineStopLoss = 235,
            TradingView7 = 236, TrailingStopLoss = 237, Trend = 238, TrendByStore = 239, TrendLineFut = 240, TrendLineNew = 241, TrendRectangle = 242, Trendline = TrendLine,
            TrendlineTool = 243, Triangle = 244, USER_DEFINED_PARALLEL_TOOL = 245, Undo = 246, Unknown = 247, UpTargetZone = 248, VLine = 249, VerticalLineNew = 250,
            XltDSMaxDate = 251, XltDSMinDate = 252, XltDSMinDate1 = 253, XltDSTgtDate = 254, ZOMEN = 255, ZONE_RECTANGLE = 256, Zone = 257, ZoneEntryLine = 258,
            ZoneRectangle = ZONE_RECTANGLE, ZoneRectangleFut = 259, ZoneRectangleNEW = 260, ZoneRectangleNew = ZoneRectangleNEW, ZoneStopLossLine = 261, ZoneTargetLine = 262, ZoneTriangleNew = 263, continousalert = 264,
            pricealert = 265, range = 266, retracementline = RETRACEMENTLINE, target = Target, targethigh = 267, targetlow = 268, textvalue = 269, timebasedtrendline = 270,
            /// <summary>
            /// zonerectangle aliases ZONE_RECTANGLE at 256, the same value as ZoneRectangle, and
            /// zonerectanglealert at 271 is the highest number in ToolType.
            /// </summary>
            trendline = TrendLine, zonerectangle = ZONE_RECTANGLE, zonerectanglealert = 271
        }
        /// <summary>
        /// The values are 1, 2 and 4, leaving 0 and 3 unnamed, and the enum has no Flags attribute,
        /// so a value of 0 or a sum such as 3 prints from ToString as a bare number; the
        /// Description texts supply the display labels.
        /// </summary>
        public enum ToolsCondition
        {
            [System.ComponentModel.Description("Above The Tool")]
            PriceAbove =1, [System.ComponentModel.Description("Below The Tool")]
            PriceBelow=2, [System.ComponentModel.Description("Price in Tool Range(+/-)")]
            PriceinTools=4
        }
        /// <summary>
        /// Same names, numbers and descriptions as ToolsCondition, but a separate type, so a value
        /// passes between the two only through an explicit cast, which keeps the number unchanged.
        /// </summary>
        public enum ToolsConditionWithouTouch
        {
            [System.ComponentModel.Description("Above The Tool")]
            PriceAbove =1, [System.ComponentModel.Description("Below The Tool")]
            PriceBelow=2, [System.ComponentModel.Description("Price in Tool Range(+/-)")]
            PriceinTools=4
        }
        /// <summary>
        /// Numbers run without gaps from ExchangeCodeTradeServer at 9 to ProductCode at 36, 28
        /// members in all, and nothing below 9 is named.
        /// </summary>
        public enum TradeConfirmationTick
        {
            ExchangeCodeTradeServer = 9 ,CustomerID = 10, MsgLength = 11, AckCode = 12, PelralixOrderID = 13, CustomerID2 = 14, ErrorMessage = 15, ExchangeOrderID = 16, ExchangeGTDDate = 17,
            DisclosedQty = 18, BuySellIndicator = 19, OrderQty = 20, OrderRemainingQty = 21, OrderPrice = 22, OrderExeNumber = 23, OrderExeQuantity = 24, OrderExePrice = 25, CounterTradeOrderNumber = 26,
            PelralixScripCode = 27, InstrumentType = 28, Symbol = 29, ExpiryDate = 30, StrikePrice = 31, OptionType = 32, OpenClose = 33, CoverUncover = 34, ExchangeDateTime = 35, ProductCode = 36
        }


        /// <summary>
        /// Implicitly numbered from TradeServerPrimConn at 0 to SignIn at 5, so the default value
        /// is TradeServerPrimConn.
        /// </summary>
        public enum TradeRequest
        {
            TradeServerPrimConn, TradeServerPrimReq, TradeServerSeconReq,
            AutoLogin, LoginInfo, SignIn
        }

        /// <summary>
        /// Each member fixes its own number, so order in source does not matter, but several names
        /// share one number, such as LoginResponseNew and LoginNew at 1015 or MFFundTransfer and
        /// NseCashRptFundTransfer at 1143; such names are one value, a switch can list only one of
        /// them as a case label, and ToString may return either.
        /// </summary>
        public enum TradeRequestTranCode 
        {
            /// <summary>
            /// ThreadAbort is written 000000, which C# reads as decimal zero, so it is also the
            /// default value of the type and what a cast of 0 yields.
            /// </summary>
            ThreadAbort = 000000, DNTInfo = 1002, GTDNCDEXDate = 1003, UnlockUser = 1004, GTDMCXDate = 1005,
            CustomerInfo = 1006, LoginResponse = 1000, LoginResponseNew = 1015, AdminUserInfo = 1001, AdminPBList = 1010,
            ClientRM = 1011, APILogin = 1013, UnlockUserNew = 1014, LoginNew = 1015, StaySignOn = 1016, LogOff = 1018, LoginReConnect = 1050, UnlockUserStaySignIn = 1051,
            /// <summary>
            /// The span calculator codes are not one block: 1228 for NSEFO, 1430 for MCXFO, 1530
            /// for NCDEXFO, 1270 for NCCurr and 1728 for BSEFO, with SpanCalculatorMCXCURR at 1284
            /// further down.
            /// </summary>
            SpanCalculatorNSEFO = 1228, SpanCalculatorMCXFO = 1430, SpanCalculatorNCDEXFO = 1530, SpanCalculatorNCCurr = 1270, SpanCalculatorBSEFO = 1728,
            Subscription = 1931, ModuleRights = 1932, ModuleParam = 1933, Subscribe = 1934,
            /// <summary>
            /// The bulk order codes step by one from BulkOrderNseCash at 1800 to BulkOrderMxCurr at
            /// 1807, one code for each exchange name.
            /// </summary>
            BulkOrderNseCash = 1800, BulkOrderNseFO = 1801, BulkOrderBseCash = 1802, BulkOrderBseFO = 1803, BulkOrderMcx = 1804,
            BulkOrderNcdex = 1805, BulkOrderNcCurr = 1806, BulkOrderMxCurr=1807,
            ExchangeAcknowledgement = 1901, MessageFromServer = 1905,OptionNew=1909,
            /// <summary>
            /// NewOrder, ModifyOrder and CancelOrder are 1100 to 1102, and the NseFO, Bse, Mcx,
            /// Ncdex and BseFO variants keep the same last digits, new ending in 0, modify in 1 and
            /// cancel in 2, as in 1200 to 1202 and 1700 to 1702.
            /// </summary>
            NewOrder = 1100, ModifyOrder = 1101, CancelOrder = 1102,
            NewMPCOrder = 1103, ModifyMPCOrder = 1104, NewOrderAH = 1105, ModifyOrderAH = 1106, CancelOrderAH = 1107,
            NewOrderAHBse = 1305, ModifyOrderAHBse = 1306, CancelOrderAHBse = 1307, NewOrderNseFO = 1200, NewOrderBse = 1300,NewOrderMcx=1400, NewOrderNcdex = 1500,
            ModifyOrderNseFO = 1201, ModifyOrderBse = 1301, ModifyOrderMcx=1401, ModifyOrderNcdex = 1501,
            CancelOrderNseFO = 1202, CancelOrderBse = 1302, CancelOrderMcx=1402, CancelOrderNcdex = 1502, NewOrderBseFO = 1700, ModifyOrderBseFO = 1701, CancelOrderBseFO = 1702,
            InsertBTPTnCondition = 1750,
            /// <summary>
            /// The NSE cash report codes run without gaps from NseCashRptOrder at 1120 to
            /// NseCashRptFundTransfer at 1143, then resume at 1147 up to RptEQMultiScripMargin at
            /// 1153.
            /// </summary>
            NseCashRptOrder = 1120, NseCashRptOrderHistory = 1121, NseCashRptOrderdetails = 1122, NseCashRptTrade = 1123, NseCashRptNetPosition = 1124, NseCashRptTurnover = 1125,
            NseCashRptObligation = 1126, NseCashRptShareobligation = 1127, NseCashRptDpsr = 1128, NseCashRptDpsr_Dp = 1129, NseCashRptDpsr_Sr = 1130,
            NseCashRptLedger = 1131, NseCashRptScripsummarystatement = 1132, NseCashRptMarginReport = 1133,
            NseCashRptUnsettledpositions = 1134, NseCashRptIntradaylimit = 1135, NseCashRptInvestment = 1136, NseCashRptMargin = 1137, NseCashRptInvestmentscriplevel = 1138,
            NseCashRptMarginscriplevel = 1139, NseCashRptScripsummarydatewisestatement = 1140,
            NseCashRptDptoMargint = 1141, NseCashRptMargintoDp = 1142, NseCashRptFundTransfer = 1143, 
            NseCashMaxtoInvestment = 1147, NseCashDpNCBCTransfer = 1148,RptEQScripMargin=1149,RptFOTurnOverSummary=1150, RequestFOTurnOverSummary=1151
            ,RequestRMCustPosition=1152,RptEQMultiScripMargin=1153,
            /// <summary>
            /// The BSE cash report codes 1320 to 1343 mirror the NSE run 1120 to 1143 with 13 in
            /// place of 11, for example BseCashRptLedger 1331 against NseCashRptLedger 1131.
            /// </summary>
            BseCashRptOrder = 1320, BseCashRptOrderhistory = 1321, BseCashRptOrderdetails = 1322, BseCashRptTrade = 1323,
            BseCashRptNetpos = 1324, BseCashRptTurnoverposition = 1325, BseCashRptObligation = 1326,
            BseCashRptShareobligation = 1327, BseCashRptDpsr = 1328, BseCashRptDpsr_Dp = 1329, BseCashRptDpsr_Sr = 1330,
            BseCashRptLedger = 1331, BseCashRptScripSummary = 1332, BseCashRptMarginReport = 1333,
            BseCashRptUnsettledPositions = 1334, BseCashRptIntradaylimit = 1335, BseCashRptInvestment = 1336,
            BseCashRptMargin = 1337, BseCashRptInvestmentscriplevel = 1338, BseCashRptMarginscriplevel = 1339,
            BseCashRptScripsummarydatewisestatement = 1340, BseCashRptDptomargintransfer = 1341, BseCashRptMargintodptransfer = 1342,
            BseCashRptFundtransfer = 1343,
            NseFnoRptOrder = 1220, NseFnoRptTurnOver = 1221, NseFnoRptUlwiseMargin = 1222, 
            NseFnoReprotLimit = 1223, NseFnoRptTradeDetails = 1224, NseFnoRptPositionAnalysis = 1225,
            NseFnoRptOrderDetail = 1226, NseFnoRptExcercise = 1227,
            /// <summary>
            /// Commodity report codes start at 1420 and leave 1422, 1425 and 1427 unnamed, so their
            /// order in source does not follow their numbers.
            /// </summary>
            CommReportOrder = 1420, CommReporttrade = 1423, CommReportorderhistory = 1421, CommReportturnover = 1424,
            CommReportlimitstatement = 1426, CommReportfundtransferrequest = 1428,CommReportulwisemarginrpt = 1429,
            //Administartion Reports
            AdminRptOrder = 1844, AdminRptTrade = 1845, AdminRptPosition = 1846,
            AdminRptTradeDetailNSE = 1821, AdminRptTradeDetailBSE = 1827, AdminRptTradeDetailNSEFO = 1824,
            AdminRptTradeDetailMCXFO = 1833, AdminRptTradeDetailNCDEXFO = 1836,
            AdminDPSRRpt = 1850, AdminDPSRDetailRpt = 1852,
            AdminMcxFnoRptOrder = 1853, AdminMcxFnoRptTrade = 1854, AdminMcxFnoRptPosition = 1855,
            /// <summary>
            /// AdminMcxRptMargin here and AdminComLimitStRpt two lines down are both 1859, making
            /// them one value.
            /// </summary>
            AdminMcxRptMargin = 1859,
            AdminNcdexFnoRptOrder = 1856, AdminNcdexFnoRptTrade = 1857, AdminNcdexFnoRptPosition = 1858,
            AdminCashLimitStRpt = 1849, AdminComLimitStRpt = 1859,
            AdminUnsettledPos = 1880, AdminUnsettledPosWS = 1881,
            AdminIntraDayMargin = 1860, AdminULWiseMargin = 1861,
            //P-Type Reports: 
            AdminPTYPECashRptOrder = 9012, AdminPTYPECashRptTrade = 2, AdminPTYPECashRptPosition = 9022, AdminPTYPECashRptPositionNew = 9023,
            AdminPTYPEFnoRptOrder = 9032, AdminPTYPEFnoRptTrade = 5, AdminPTYPEFnoRptPosition = 9042,
            /// <summary>
            /// AdminPTYPEDPSRRpt at 905, like AdminPTYPEUnsettledPos 906, AdminPTYPEIntradayMargin
            /// 908 and AdminPTYPEUlWiseMargin 909, shares its number with a report code further
            /// down, namely CashDpsrRPT, CashUnsettRPT, CashIntraLmtRPT and DerULWiseMgnRPT, so
            /// each pair is one value.
            /// </summary>
            AdminPTYPEDPSRRpt = 905, AdminPTYPEDPSRDetail = 9052,
            AdminPTYPELimitStRpt = 9072, AdminPTYPECommLimitStRpt = 9074,
            AdminPTYPEEMFLimitStRpt=9088,
            AdminPTYPELimitStRptNew = 9089,
            AdminPTYPEUnsettledPos = 906,
            AdminPTYPEIntradayMargin = 908, AdminPTYPEUlWiseMargin = 909,
            BulkOrderBSETradeModi=1303,
            /// <summary>
            /// GeneralError, ReportError and MultipleLogin take 1902 to 1904, between
            /// ExchangeAcknowledgement at 1901 and MessageFromServer at 1905 above, while HeartBeat
            /// is 1953 and ModuleTCode 1921.
            /// </summary>
            GeneralError = 1902, ReportError = 1903, MultipleLogin = 1904, HeartBeat = 1953,SecondaryPortMapping = 1970, SecondaryPortConnection = 1971,ModuleTCode=1921,
            /// <summary>
            /// The Ignite codes use the 16000 range, 16001 to 16017 for risk, login, order count,
            /// performance and mentor data, and 16051 to 16081 for calls, hit lists and their
            /// alerts, deltas and clears, with gaps left unnamed.
            /// </summary>
            IgniteRiskPosition = 16001, IgniteLoginData = 16002, IgniteOrderCountAdd = 16003, 
            IgniteOrderCountRemove = 16006, IgnitePerformance = 16013,MentorReport=16017,
            TTIgniteNewCall = 16051, TTIgniteCallDeltaDownload = 16052, TTIgniteCallUpdate=16053,
            TTIgniteCallAlertDeltaDownload = 16054, TTIgniteCallAlertSet = 16055, TTIgniteCallAlertDelete=16056,
            TTIgniteCallPerformance = 16057, TTIgniteHitListDeltaDownload=16058, TTIgniteHitListNew=16059,
            TTIgniteHitListUpdate = 16060, TTIgniteHitListClosure=16061, TTIgniteHitListAlertSet=16062, TTIgniteHitListAlertDelete=16063,
            TTIgniteHitListAlertDeltaDownload=16064, TTIgniteCallDetailsDeltaDownload= 16066,TTIgniteCallTradeLogDeltaDownload=16067,TTIgniteHitListDetailsDeltaDownload= 16068,TTIgniteAlertHit= 16069,
            TTIgniteCallAutoUpdation=16072, TTIgniteCoreData=16074,TTIgnitePlanDownLoad=16075,TTIgnitePlanUpdationVersion=16076,
            TTIgniteCallDataClear=16077,TTIgniteCallZoneDataClear=16078,TTIgniteCallTradeLogDataClear=16079,TTIgniteHitListDataClear=16080,TTIgniteHitListDetailDataClear= 16081,
            //Messenger
            MessengerLogin = 10005, MessengerStatusChange = 10006, MessengerLogOff = 10007, MessengerFriendsList = 10008,
            MessengerAddApproveFriend = 10009, MessengerApproveDenyFriend = 10010,
            MessengerEditContact = 10011, MessengerDeleteContact = 10012, MessengerCopyContact = 10013,
            MessengerMoveContact = 10014, MessengerEditGroup = 10015, MessengerAddContactConfirm = 10016,
            MessengerDefaultUserStatus = 10017,
            MessengerClienttoClient = 10020, MessengerOfflineMsg = 10023,
            MessengerBuySellOrder = 10031, MessengerBuySellOrderAction = 10032,
            MessengerBuySellOrderOffline = 10033, MessengerBuySellMsgCallSent = 10034,
            MessengerBuySellMsgCallReceived = 10035,
            MessengerSqOffOrder = 10041, MessengerSqOffOrderAction = 10042,
            MessengerSqOffMsgOffline = 10043, MessengerSqOffMsgSent = 10044,
            MessengerSqOffMsgReceived = 10045,
            MessengerInviteConference = 10051, MessengerAcceptDeniedConference = 10052,
            MessengerMsgConference = 10053, MessengerExitConference = 10054,
            //Marg
            AddCCB = 1144, ResetCCB = 1145, UpdateDPSR = 1146,
            //Reports
            DynamicRep = 1930, CashOrderRPT = 901, CashOrderMRPT = 9011, CashTrlRPT = 9013,
            CashOrderDetlsRPT = 9014, CashTradeDetlsRpt = 9015, DerTradeDetlsRpt = 9016, CashOrderHistoryRpt = 9017,
            CashNetRPT = 902, CashNetMRPT = 9021,
            FnoOrderRPT = 903, FnoOrderMRPT = 9031, FnoOrderDetlsRpt = 9033, FnoOrderHistoryRpt = 9034,
            FnoTradeHistory = 9035,  FnoNetRPT = 904, FnoNetRMPT = 9041,
            CashDpsrRPT = 905, CashDpsrMRPT = 9051,
            CashUnsettRPT = 906, CashUnsettMRPT = 9061,
            CashLmtRPTOld = 907, CashLmtRPT = 9079, CashLmtMRPT = 9071, CommLmtRPT = 9073,  
            CashIntraLmtRPT = 908, CashIntraLmtMRPT = 9081,
            //Ultimate limit wise report
            DerULWiseMgnRPT = 909, DerULWiseMgnMRPT = 9091,
            //Ribbon
            NCCurLmtRpt=1010,
            EMFLimitStatement=9078,
            //Scanner
            ScannerRegRequest = 3027, ScannerRequest = 3028, ScannerResEvaluate = 2002, ScannerResConditionAdded = 2004, ScannerNormalReq = 3059,
            //Hot List
            HotListTranCode=3030,
            //Research Message and Advices
            ResearchCallLogin = 15003, ResearchCall = 15001, ResearchCallUpdate = 15002,   ResearchCallClose = 15006, ResearchSquareOff=15005,
            ResearchCallPartialClose = 15008, ResearchSummary = 15009, ManageResearchCalls = 15010, ResearchSubscribe = 15011, ResearchUnSubscribe = 15017,
            ResearchPerformance = 15012,ResearchAdvanceUpdateClose = 15013,
            ResearchStockIdea = 15014, ResearchStockIdeaUpdates = 15015, ResearchStockIdeaBooked = 15016,
            //Mutual Fund
            MFOrderreport = 1620, MFPortfolio = 1621, MFFlexiSIP = 1622, MFPosition = 1623, MFCustomerprofile = 1624,
            MFLimitstatement = 1625, MFLedgerstatement = 1626, MFAccessTermsnCondition = 1627, MFPreordCustomerprofile = 1628, MFPreordPosition = 1629,
            MFSIPOrderHistory = 1630, MFFundTransfer = 1143, MFNewOrder = 1600, MFSOPNewOrder = 1601, MFSOPUpdateOrder = 1602,
            MFNomineeDetails = 1631,
            /// <summary>
            /// The FAuth codes run from FAuthSignInUser at 1019 to FAuthSubUnSubScrip at 1024, just
            /// after LogOff at 1018.
            /// </summary>
            FAuthSignInUser = 1019, FAuthSubscripDetils = 1020, FAuthSubRegister = 1021,FAuthSubType = 1022, FAuthSubValidate = 1023, FAuthSubUnSubScrip = 1024,

            NSECURRNewOrder = 1251, NSECURRModifyOrder = 1252, NSECURRCancelOrder = 1253, NSECURRFundTranfer = 1271,
            MCXCURRNewOrder = 1280, MCXCURRModifyOrder = 1281, MCXCURRCancelOrder = 1282, SpanCalculatorMCXCURR = 1284,
            //TT Strategy Message 
            TTStrategyCoreData=17001, TTStrategyInfoData=17002, 
            TTStrategySubscription=17003, TTStrategyPerfScripMaster=17004, TTStrategyNewCall=17005, 
            TTStrategyUpdateCall=17006, TTStrategySubscriptionUpdation=17007, 
            TTStrategyHistory=17009, TTStrategyMyActivity=17010, TTStrategyDeltaDownload=17011, 
            TTStrategyFullDownload=17012, TTStrategyActedCalls = 17018, TTStrategyOrderInfo = 17019, 
            TTStrategySquareOff = 17020, TTStrategyReloadStrategy = 17026,
            //TTMessages
            TTMessages = 11001, TTMessageAck = 11003, NewUserLearning=11006,
            //Portfolio
            GetPortfolio = 18001, GetEquityDetailsScripwise = 18002, GetEquityMFSummary = 18003,
            GetEquityTabAllPosition = 18004, GetEquityTabOpenPosition = 18005,
            GetVirtualEquityDetailsScripwise = 18006, GetVirtualEquityMFSummary = 18007,
            GetVirtualEquityTabAllPosition = 18008, GetVirtualEquityTabOpenPosition = 18009,
            AddNewPortfolio = 18010, AddStocks = 18011, DelEquityTransaction = 18012,
            DelPortfolio = 18013, DelStock = 18014, EditPortfolioName = 18015, EditStocks = 18016, AutoBuyPortfolio = 18017,
            //CMS
            CMSCoreData = 19001, CenMsgDeltaDownload = 19002,
            CustDetailsTurnoverSever = 20003, AdminTurnoverDetails = 20004,
            //Stock View
            StockViewScrips = 20050, StockViewCoreData = 20051, StockViewDeltaDownload = 20052,
            StockViewTechnicalView = 20053, StockViewFundamentalView = 20054,
            StockViewMarketView = 20055, StockViewFinancials = 20056, StockViewNewsView = 20058,
            StockViewIndexView = 20057, DeltaCalculation = 20059, StockViewNewsDelete = 20060,
            StockViewScripDetails = 20061, StockViewDataClearing = 20062, StockNewsColorKeywords = 20063,
            StockViewTechGraphData = 20064, StockViewTechDeletedData = 20065,
            StockViewFundGraphData = 20066, StockViewFundDeletedData = 20067,
            StockViewPeers = 20068, StockViewFinancialDeletedData = 20069,
            StockViewIndexDeletedData = 20070, StockViewMarketDeletedData = 20071,
            StockViewTodaysCue = 20072,StockViewTodaysCueDeleted = 20074,
            FileTransfer=1941,
            //Ignite MultiProcess
            TTSyncIgniteCallData = 16082,TTSyncIgniteHitListData = 16083,TTSyncIgnite = 16084,
            TTSyncResearchData = 15018,
            //XLT
            TTXltCallPerformance = 16085,TTXltCallLog = 16086,
            //XLT Option
            TTXltOptCoreData = 16101, TTXltOptNewCall = 16102, TTXltOptAddRemoveCoreData = 16103, 
            TTXltOptUpdateCall = 16104, TTXltOptCallDeltaDownload = 16105, 
            TTXltOptCallZoneDeltaDownload = 16106, TTXltOptCallTradeStgDeltaDownload = 16107, 
            TTXltOptCallLogDetailsDeltaDownload = 16108, TTXltOptPerformance = 16109,
            //Xlt Management Dashboard
            TTManagementDashboard = 16110,TTXltOptPerformanceToDashboard = 16111,
            TTXltCallsManagementDashboard = 16112,
            //Trade Hunter
            TTTradeHunterCoreData = 20100, TTTradeHunterNewZone = 20101, TTTradeHunterNewCall = 20102,
            TTTradeHunterCallWatchDeltaDownload = 20103, TTTradeHunterZoneDeltaDownload = 20104, 
            TTTradeHunterCallPerformance = 20105, TTTradeHunterCallUpdate = 20106,
            TTTradeHunterStrategyNewCall = 20111, TTTradeHunterStrategyCallDeltaDownload = 20112,
            TTTradeHunterDatrScan = 20113, TTTradeHunterDatrScanDeltaDownload = 20114,

            /// <summary>
            /// The login and OTP codes here, 1052 to 1059 with 1057 unnamed, follow LoginReConnect
            /// at 1050 and UnlockUserStaySignIn at 1051, while APRestrictionMessage is 11011,
            /// beside the TTMessages codes.
            /// </summary>
            LoginNewResponse = 1052, OTPGenrate =1053, OTPTOTPValid= 1054, OTPActivate= 1055, TwoFASUCCESS= 1056, UnLockOTPTOTPValid= 1058,UnLockOTA=1059, APRestrictionMessage = 11011,
            /// <summary>
            /// From ABOUT_TO_ADDCONTACT_REQ at 20115, which follows
            /// TTTradeHunterDatrScanDeltaDownload at 20114, the members are numbered one apart in
            /// declaration order up to ignGetNdSyncHitlist at 20687, apart from two aliases and
            /// Trade_Report; since every number is written out, a member appended here needs the
            /// next unused number by hand.
            /// </summary>
            ABOUT_TO_ADDCONTACT_REQ = 20115, ABOUT_TO_CHANGE_CLIENT_STATUS_REQ = 20116, ABOUT_TO_CHANGE_STATUS_REQ = 20117, ABOUT_TO_CONFIRM_FRIEND = 20118, ABOUT_TO_CONTACTACCEPT_REQ = 20119, ABOUT_TO_EXIT_CONFERENCE = 20120, ABOUT_TO_FRIENDSLIST_REQ = 20121, ABOUT_TO_INVITE_CONFERENCE = 20122,
            ABOUT_TO_INVITE_CONFERENCE_ACCEPT_DENIED = 20123, ABOUT_TO_OFFLINEMESSAGES_REQ = 20124, ABOUT_TO_OFFLINEORDERMSGS_REQ = 20125, ABOUT_TO_OFFLINESQROFFORDERMESSAGE_REQ = 20126, ABOUT_TO_ORDERMESSAGE_REQ = 20127, ABOUT_TO_ORDERSQROFF_SQDMSG_REQ = 20128, ABOUT_TO_ORDER_SQUAREOFF_RECIEVED = 20129, ABOUT_TO_RECEIVEDORDER_REQ = 20130,
            ABOUT_TO_SENDMESSAGE_REQ = 20131, ABOUT_TO_SEND_MSG_TO_CONFERENCE = 20132, ABOUT_TO_SENTORDERMSG_REQ = 20133, ABOUT_TO_SQROFFORDERMSG_REQ = 20134, ADMINALLUSERSREQUEST = 20135, ADMINUSERINFOREQ = 20136, ADMIN_BSE_TRADE_BOOK = 20137, ADMIN_CLICK_BROADCAST = 20138,
            ADMIN_CLICK_DEALER_USER_REPORT = 20139, ADMIN_CLICK_USER_BROADCAST = 20140, ADMIN_COMMON_ORDER_BOOK = 20141, ADMIN_DPSR = 20142, ADMIN_FNO_ORDER_BOOK = 20143, ADMIN_FNO_POSITION = 20144, ADMIN_FNO_TRADE_BOOK = 20145, ADMIN_LIMIT_STATEMENT = 20146,
            ADMIN_MCX_TRADE_BOOK = 20147, ADMIN_NCT_TRADE_BOOK = 20148, ADMIN_NET_POSITION = 20149, ADMIN_ORDER_BOOK = 20150, ADMIN_POSITION = 20151, ADMIN_SHARE_OBLIGATIONS = 20152, ADMIN_TRADE_BOOK = 20153, ADMIN_UNSETTLED_POSITION = 20154,
            ADMIN_USER_LIST = 20155, AccountLogon = 20156, Acknow = 20157, Add = 20158, AddOrder = 20159, AddPortfolio = 20160, AdminAllDetailFilledOrder = 20161, AdminAllOrderDetailsTxCodeRequestCode = 20162,
            AdminAuditTrailRequestCode = 20163, AdminDealerReportRequestCode = 20164, AdminHelpLogRequestCode = 20165, AdminHelpLogRequestCodeDR1 = 20166, AdminHelpLogRequestCodeDR2 = 20167, AdminHelpLogRequestCodeDR3 = 20168, AdminNetPositionRequestCode = 20169, AdminPendingUserOrderRequestCode = 20170,
            AdminRptFOOrderDetail = 20171, AdminRptFOPositionDetail = 20172, AdminRptFOTradeDetail = 20173, AdminSecondaryLogRequestCode = 20174, AdminSysTrailRequestCode = 20175, AdminUserDetailOrderRequestCode = 20176, AllScripMasters = 20177, AttemptLoginStatus = 20178,
            AuditTrailHistory = 20179, AuditTrailTradeInqRq = 20180, BASKETLIST = 20181, BCNetPosition = 20182, BOSessionTermAdvice = 20183, BRODCASTFNOPREOPEN = 20184, BSE_TRADE_DETAIL = 20185, BackOfficeLedgerReport = 20186,
            BasicToDpCollateral = 20187, BcNcFoMfServReq = 20188, BigtoInvest = 20189, BulkOrder = 20190, BulkOrderRequest = 20191, BulkOrderResponse = 20192, BulkOrderStatusRequest = 20193, Buy = 20194,
            CFODetail = 20195, COLLECTIONPRICEARRAY = 20196, CUTSTPMIS = 20197, CallTradeStrategy = 20198, CallWatchRequest = 20199, CancelOrderFo = 20200, CashOrderReportRequest = 20201, ClientOrderRequest = 20202,
            CodeDeltaDownload = 20203, CollectionCDSResult = 20204, CollectionCMResult = 20205, CollectionFONSEResult = 20206, CommPerformanceUpdate = 20207, CompanyChart = 20208, CptlPerformanceUpdate = 20209, CptlPublishFullTkData = 20210,
            CreateOrder = 20211, CreateToken = 20212, CurrPerformanceUpdate = 20213, CustomerCnfsdHoldingRequest = 20214, CustomerFndLogin = 20215, CustomerInformationJava = 20216, CustomerNetPositionRequest = 20217, CustomerOrder = 20218,
            CustomerScndLogin = 20219, CustomerTrade = 20220, CustomerUnsettledHoldingRequest = 20221, CustomerVrfblHoldingRequest = 20222, DEALER_CLOSE = 20223, DPDetail = 20224, DPDetailRequest = 20225, DPDetails = 20226,
            DPSRResponse = 20227, DPpwithoutRq = 20228, DataUpdationTimeStamp = 20229, DealerDealerEnquiryStatus_Notify = 20230, DealerOrderlogin = 20231, DealerPriceFeedLogin = 20232, DelPortfolioScrip2Req = 20233, DelTurnOver = 20234,
            DeletePortfolio = 20235, DeletePortfolioList = 20236, DeletePortfolioScrip = 20237, DeletePortfolioScripList = 20238, DeliveryInstructionReport = 20239, DematHolding = 20240, DematSummary = 20241, DerDataPopulation = 20242,
            DpSrPopulation = 20243, DpsrDetailRptRequestTL = 20244, DynaPreRequest = 20245, DynamicComLimitConf = 20246, DynamicCurrencyLimitConf = 20247, DynamicDPSRConf = 20248, DynamicFOMarginConf = 20249, DynamicFOOrderConf = 20250,
            DynamicFOTradeConf = 20251, DynamicLimitConf = 20252, DynamicOrderConf = 20253, DynamicTradeConf = 20254, DynamicULWiseMarginConf = 20255, DynamicUnsettledPosConf = 20256, EQUITY_DP_EMF_DETAILS = 20257, EQUITY_DP_HOLDING_BY_BANKERS = 20258,
            EQUITY_DP_HOLDING_BY_DP = 20259, EquityBackUpDetails = 20260, EquityMFSummary = 20261, EquityPortFolio = 20262, EquityScripsInfo = 20263, ErrorResponse = 20264, EtiFutureChain = 20265, EtiOptionChain = 20266,
            ExcerAssign = 20267, ExecutedOrder = 20268, ExerciseAssignmentReportRequest = 20269, FEED_REQ_FOR_FOTURNOVERWINDOW_SUMMARY = 20270, FOTurnOver = 20271, FO_CashDynaOrderHeaderReport = 20272, FO_CashPositionRiskSubResp = 20273, FO_ContractDetails = 20274,
            FO_DynaOrderHeaderReport = 20275, FO_LoginSubResp = 20276, FO_PositionRiskSubResp = 20277, FloodIntercept = 20278, FnoReportErrorResponse = 20279, FnoSpanMargin = 20280, FnoSqOffRequest = 20281, FoPerformanceUpdate = 20282,
            /// <summary>
            /// FoTurnOver aliases FOTurnOver at 20271, and since the two spellings differ only in
            /// case, a case-insensitive parse of either returns the same value.
            /// </summary>
            FoSetlObligation = 20283, FoTurnOver = FOTurnOver, ForwardingDATRRequest = 20284, Frm5paisaBseFnoOB = 20285, Frm5paisaNseFnoOB = 20286, FundTransferReport = 20287, GetBulkOrderDetailRequest = 20288, GetNetWorthDetails = 20289,
            GetOrderReport = 20290, GetScripWiseBranchBearDt = 20291, GetScripWiseBranchBullDt = 20292, GetScripWiseSecBearDt = 20293, HeartBeatRequestTransaction = 20294, HitsReport = 20295, Holiday = 20296, HomeEquityPositionTS = 20297,
            HomeEquityPositions = 20298, INDEXMASTERARRAY = 20299, INTERACTIVECONTROLEXECUTION = 20300, INTERACTIVECONTROLPENDING = 20301, INVITATION = 20302, IggniteDSZoneDetails = 20303, IggniteTradeLogDelta = 20304, IggniteTradeLogDetail = 20305,
            IgniteCallChangeResponse_TranCode = 20306, IgniteCalls = 20307, IgniteDelAlert = 20308, IgniteEnrichmentRequest = 20309, IgniteHLDelAlert = 20310, IgniteHLSaveAlert = 20311, IgniteLiveUpdated = 20312, IgniteTradeLogDelta = 20313,
            IgniteTradeLogDelta_DS_Zone_Data = 20314, IndexChart = 20315, IndexViewExchange = 20316, Index_Symbol = 20317, IndustryPerfResponse = 20318, InformationBroadcast = 20319, IntradayLimtResponse = 20320, LOGQUOTATION = 20321,
            LimitStatmentRequest = 20322, LimitUtilized = 20323, LimitUtilzedMF = 20324, Login = 20325, LogoutRequest = 20326, LowLevelOrderReport = 20327, MARKET_STATUS = 20328, MCDEXpredefinedupdate = 20329,
            MFCashStatementRequest = 20330, MFCustomerProfileRequest = 20331, MFFundTransferRequest = 20332, MFLastReportRequest = 20333, MFNomineeDetailsRequest = 20334, MFOrderReportRequest = 20335, MFPortfolioRequest = 20336, MFPositionReportRequest = 20337,
            MFSIPReportRequest = 20338, MIRMsg = 20339, MISSIONINFORMATION = 20340, MODIFYFUTCALLS = 20341, MOSTBOUGHT = 20342, MOSTBOUGHT_DERIVETIVE = 20343, MOSTBOUGHT_DERIVETIVE_SCRIP = 20344, MOSTBOUGHT_EQUITY_SCRIP = 20345,
            MOSTSOLD = 20346, MOSTSOLD_DERIVETIVE = 20347, MOSTSOLD_DERIVETIVE_SCRIP = 20348, MOSTSOLD_EQUITY_SCRIP = 20349, MarginDetailsArray = 20350, MarginResponse = 20351, MarginResult = 20352, ModifiedOrder = 20353,
            Modify = 20354, ModifyOrderFo = 20355, NCT_TRADE_DETAIL = 20356, NFNetPosition = 20357, NORMALORDERPLACE = 20358, NOTAGGREMENTSTRING = 20359, NRMLPROFITLOSS = 20360, NcSetlObligation = 20361,
            NcfoMfDetRpt = 20362, NetLedgerReport = 20363, NetPosition = 20364, NetPositionReport = 20365, NewOption = 20366, NewOrderFo = 20367, NewUserInformation = 20368, NewsEventCallback_Subscribe = 20369,
            NewsEventCallback_UnSubscribe = 20370, NormalLimit = 20371, NormalOrderAdminExecutedReportRequest = 20372, NormalOrderAdminPendingReportRequest = 20373, NormalOrderAdminReportRequest = 20374, NormalOrderAdvice = 20375, Nosgenerate = 20376, NotificationMsg = 20377,
            OPENORDER = 20378, OPTION_Stock = 20379, ORDERUPDATED = 20380, ORDER_UPDATE = 20381, ObligationReport = 20382, ObligationReportRequest = 20383, OptGetAllHitlistDetails = 20384, OptGetAllHitlists = 20385,
            OptGetBulkCallAlerts = 20386, OptGetBulkHLAlertSymbols = 20387, OptGetBulkHitlistSymbols = 20388, OptGetBulkHitlists = 20389, OptGetCallAlerts = 20390, OptGetHLAlerts = 20391, OptGetHitlist = 20392, OptGetHitlistDetail = 20393,
            OptGetHitlistdelta = 20394, OptGetSingleCallDetails = 20395, OptGetSummaryWithDSZones = 20396, OptGetSummaryWithDSZonesDelta = 20397, OptionChain = 20398, OrderAndTradeBook = 20399, OrderBook = 20400, OrderCancel = 20401,
            OrderDetail = 20402, OrderHistory = 20403, OrderHistoryRequest = 20404, OrderModify = 20405, OrderReport = 20406, OrderReportRequest = 20407, OrderSimulationResponse = 20408, OrderValueSummaryRpt = 20409,
            OrdersWithCharges = 20410, PBDNTActivationTranCode = 20411, PendingOrder = 20412, PerformanceResponseIndices = 20413, PortFolioRespond = 20414, PosAna = 20415, PositionAnalysisRequest = 20416, PositionMISEQAPI = 20417,
            PositionMISOTHERAPI = 20418, ProfilePerfResponse = 20419, RCV_CODE_CANCELGTD_ORDER = 20420, RCV_CODE_CANCEL_ALL_ORDER = 20421, RCV_CODE_CANCEL_CLICKNGO_ORDER = 20422, RCV_CODE_CANCEL_GTT_ORDER = 20423, RCV_CODE_CANCEL_PENDING_ORDER = 20424, RCV_CODE_CANCEL_ROBO_PULLING_ORDER = 20425,
            RCV_CODE_CANCEL_SELECTED_ORDER = 20426, RCV_CODE_CURRENCY_F0_TR_RMS_BOOKRES_ACK = 20427, RCV_CODE_FO_TRM_RMS_BOOKRES_ACK = 20428, RCV_CODE_FO_TR_RMS_BOOKRES_ACK = 20429, RCV_CODE_HOLD_GTD_ORDER = 20430, RCV_CODE_HOLD_GTT_ORDER = 20431, RCV_CODE_HOLD_PENDING_ORDER = 20432, RCV_CODE_MAKER_MODIFIER_CPTOTT = 20433,
            RCV_CODE_MODIFY_GTD_ORDER = 20434, RCV_CODE_MODIFY_GTT_ORDER = 20435, RCV_CODE_MODIFY_PENDING_ORDER = 20436, RCV_CODE_MODIFY_ROBO_PULLING_ORDER = 20437, RCV_CODE_MODIFY_ROBO_TRAILING_ORDER = 20438, RCV_CODE_MOFIDY_CLICKNGO_ORDER = 20439, RCV_CODE_NEW_ORDER_INTER_COMMODITYSPREAD = 20440, RCV_CODE_NEW_ORDER_INTER_CURRENCYSPREAD = 20441,
            RCV_CODE_NEW_ORDER_INTRA_COMMODITYSPREAD = 20442, RCV_CODE_NEW_ORDER_INTRA_CURRENCYSPREAD = 20443, RCV_CODE_NEW_ORDER_NEAR_CURRENCYSPREAD = 20444, RCV_CODE_NEW_ORDER_NORMAL = 20445, RCV_CODE_NEW_ORDER_OPTIONSPREAD = 20446, RCV_CODE_REPEAT_ORDER = 20447, RCV_CODE_REPEAT_ORDER_WITH_MODIFIED_PRICE = 20448, RCV_CODE_REPEAT_ORDER_WITH_MODIFIED_QUANTITY = 20449,
            RCV_CODE_REPORT_BOOK_ACK = 20450, RCV_CODE_REPORT_REQUEST_TRAIL_ACK = 20451, RCV_CODE_RESPONSE_CP_TO_TT = 20452, RCV_CODE_TRADE_EXIT_ALL_GTD_ORDER = 20453, RCV_CODE_TRADE_EXIT_ALL_ORDER = 20454, RCV_CODE_TRADE_EXIT_ALL_REPEAT_ORDER = 20455, RCV_CODE_TRADE_EXIT_NORMAL_ORDER = 20456, RCV_CODE_TRADE_EXIT_ONSELECTED_ORDER = 20457,
            RCV_CODE_TRADE_RMS_BOOKRES_ACK = 20458, RCV_CODE_TRADE_RMS_FEEDRES = 20459, RCV_CODE_TRADE_RMS_LOGIN_ACK = 20460, RCV_CODE_TRADE_RMS_LOGOUT_ACK = 20461, REPORTSDONE = 20462, REQUIREDSCRIPSARE = 20463, RESEARCHREQ = 20464, RMAlert = 20465,
            RMLimitReport = 20466, RMMessage = 20467, RMSHolding = 20468, ReloadBrokerConfiguration = 20469, Report = 20470, ReportWCF = 20471, ReqRes_Alert = 20472, ReqRes_ApplySchemaIgniteSummary = 20473,
            ReqRes_CustFileDownload = 20474, ReqRes_DWBankDet = 20475, ReqRes_DoExecuteIgnSchema = 20476, ReqRes_DoExecuteIgnSummary = 20477, ReqRes_EquityEquityHoldingData = 20478, ReqRes_EquityLevel2 = 20479, ReqRes_FommClosePosn = 20480, ReqRes_FommClosePosnConf = 20481,
            ReqRes_For117QuoteScripList = 20482, ReqRes_ForAllExchCliBill = 20483, ReqRes_ForEvery1minCDSQuote = 20484, ReqRes_ForEvery1minF11FONSEQuote = 20485, ReqRes_ForEvery1minF11SecurityQuote = 20486, ReqRes_ForEvery1minFNOQuote = 20487, ReqRes_ForEvery5minManualSecuQuote = 20488, ReqRes_GeneralMessage = 20489,
            /// <summary>
            /// ReqRes_Ignite_PerformanceUpdate aliases ReqRes_IgnitePerformanceUpdate at 20490, so
            /// ReqRes_InitiateLogin follows at 20491 without a gap.
            /// </summary>
            ReqRes_IgnitePerformanceUpdate = 20490, ReqRes_Ignite_PerformanceUpdate = ReqRes_IgnitePerformanceUpdate, ReqRes_InitiateLogin = 20491, ReqRes_LevelTwoDataReqById = 20492, ReqRes_MFClientLedger = 20493, ReqRes_MFHoldingData = 20494, ReqRes_MessengerReceiveBroadcast = 20495, ReqRes_MessengerReceiveText = 20496,
            ReqRes_MessengerSendBroadcast = 20497, ReqRes_MessengerSendText = 20498, ReqRes_SaveEConfigRData = 20499, ReqRes_SaveSegmentConfigRData = 20500, ReqRes_ScripWiseCDSQuote = 20501, ReqRes_ScripWiseFONSEQuote = 20502, ReqRes_ServerNotification = 20503, ReqRes_SwtchODoBuyNow = 20504,
            Reqres_ForContEvery1minCDSQuote = 20505, Reqres_ForIndicesQuote = 20506, Reqres_ManualSecuLimitQuote = 20507, Reqres_ManualSecuQuote = 20508, Reqres_ScripWiseFONSEQuoteAdTime = 20509, ResearchBookedLiveDataResponsCode = 20510, ResearchCallSqOffData = 20511, ResearchHistoricalDataResponsCode = 20512,
            ResearchIdeaListResp = 20513, ResearchIdeaListResp_SquareOff = 20514, ResearchListResponse_6340 = 20515, ResearchListResponse_6341 = 20516, ResearchListResponse_6342 = 20517, ResearchLiveDataResponsCode = 20518, RiskMgmtCancelAdvice = 20519, SCRIPGROUPDATA = 20520,
            SCRIPGROUPMASTERARRAY = 20521, SCRIPMASTER = 20522, SCRIP_CASH_LIMIT = 20523, SECTIONTIME = 20524, SEGMENTFLAGSARRAY = 20525, SENT_RESEARCH_TODAYS_ALERT_REQUEST = 20526, SETFUTCALLS = 20527, SET_RMS_SIMULATOR_UPD_DP_SETTLEMENT = 20528,
            SHERU_SignalAlert = 20529, SIMULATEDIRSMISSIONFAILED = 20530, SIPORDERPLACE = 20531, SPANINFORMATION = 20532, SPTHStrategyCall = 20533, SPTradeHunterDeltaDownload = 20534, SP_XLT_GET_MANAGEMENT_DASHBOARD = 20535, SRDetailRequest = 20536,
            SRDetails = 20537, SRResponse = 20538, STATUS_DATA = 20539, STOCK_VIEW_DPSR = 20540, STOCK_VIEW_FNO_POSITION = 20541, STOCK_VIEW_LIMIT = 20542, STOCK_VIEW_POSITION = 20543, STPORDERPLACE = 20544,
            SV_CM_SEGMENT = 20545, SV_MAX_QUOTE_PGR_DOWNLOAD = 20546, SV_NSE_FO_SEGMENT = 20547, SV_TOP_ORDERS = 20548, SV_USER_LOGIN = 20549, SWPORDERPLACE = 20550, SaveIgniteAdminAlert = 20551, ScripAttributesTranCode = 20552,
            ScripMarginDetail = 20553, ScripwiseOrder = 20554, SecurityTurnOver = 20555, SecurityTurnOverAdmin = 20556, Sell = 20557, SessionTerminated = 20558, ShareObligationReport = 20559, ShareObligationReportRequest = 20560,
            SimulatorAddCCB = 20561, SimulatorAddCCBRequest = 20562, SimulatorResetCCBRequest = 20563, SimulatorUpdateDPSR = 20564, SmartOrderListStop = 20565, SmartOrderNotification = 20566, SpanCalc = 20567, SpanCalcCommodity = 20568,
            SpanCalcCurrency = 20569, SpanCalcEquity = 20570, SpanCalcFund = 20571, SpanCalcFutureOption = 20572, SpanCalculator = 20573, SpanCalculatorHistory = 20574, SpanCalculatorTS = 20575, SpanMarginResult = 20576,
            StatoffReport = 20577, StatonReport = 20578, StockPeers = 20579, StockViewDelta = 20580, StockViewDeltaFileRequest = 20581, StockViewFinancialDetail = 20582, StockViewFinancialHighlights = 20583, StockViewNews = 20584,
            StockViewScripMaster = 20585, StopLoss = 20586, StopLossModified = 20587, StopLossTrigger = 20588, SurveillanceAdmin = 20589, T2E = 20590, TC_RDALERT_BROADCAST = 20591, TC_RDTIPS_BROADCAST = 20592,
            TC_RID_BROADCAST = 20593, TH_CAVEAT_SCANNER = 20594, TORequest = 20595, TRADE_REQUEST_TRAN_CODE_20053 = 20596, TRADE_REQUEST_TRAN_CODE_20054 = 20597, TRADE_UPDATE = 20598, TRADE_VWMAXTIMESTAMP = 20599, TRT_Xlt_Performance_Calls_Filtered = 20600,
            TT_SWITCOVER_START_REQUEST = 20601, TechnicalView = 20602, TickerSelectedIgniteCallRecord_Response = 20603, TradeBook = 20604, TradeConfirmFo = 20605, TradeDataRequest = 20606, TradeDetails = 20607, TradeHunterCallWatch = 20608,
            TradeHunterDATRResult = 20609, TradeHunterLevelWatch = 20610, TradeHunterStrategyCallDeltaDownload = 20611, TradePreAckMsgOut = 20612, TradeReport = 20613, TradeReportRequest = 20614, TradeRequestCommonResponse = 20615, TradeRequestCreateSessionResponse = 20616,
            TradeRequestGetOneTimeSessionResponse = 20617, TradeRequestLoginMessageResponse = 20618, TradeRequestLoginRequest = 20619, TradeRequestSendOTP = 20620, TradeRpt = 20621, Trade_Report = 20688 /* chosen by the rule of the appended members (the next number after the last); no file states this value */, TranCodeGetCashStatement = 20622, TranCodeGetCustomerProfile = 20623,
            TranCodeGetCustomerProfileDetails = 20624, TranCodeGetHoldingList = 20625, TranCodeGetNamineeList = 20626, TranCodeGetOrderHistory = 20627, TranCodeGetOrderReport = 20628, TranCodeGetPositionDetails = 20629, TranCodeGetPositionReport = 20630, TranCodeGetSIPOrderReport = 20631,
            TurnOver = 20632, TurnoverRequest = 20633, TurnoverUpdate = 20634, TwoStepOTPGenerationTranCode = 20635, TwoStepValidationTranCode = 20636, ULWiseMarginReport = 20637, UlMargin = 20638, UnSettledPositionResponse = 20639,
            UnlockMF = 20640, UnlockOTPTranCode = 20641, UserAddChannel = 20642, UserLogOff = 20643, Verifaction_CLientIDWise = 20644, Verifaction_ClientIdBankBranchWise = 20645, Verifaction_ClientIdBankBranchWisePOA = 20646, Verifaction_DpIdClientIdWise = 20647,
            Verifaction_DpIdClientIdWisePOA = 20648, Verifaction_ExistingClientBankBranchWise = 20649, VirtualEquityAllPositionRequest = 20650, XLT = 20651, XLTOptDeleteCall = 20652, XLTOptGetCallData = 20653, XLTOptGetDSZones = 20654, XLTOptGetLogs = 20655,
            XLTOptGetSimpleCall = 20656, XLTOptGetStrategies = 20657, XLTOptGetSummary = 20658, XLTOptGetTHCallData = 20659, XLTOptGetTHInstantCallData = 20660, XLTOptGetTHPerfData = 20661, XLTOptSimpleUpdateCall = 20662, XLTOptUpdateCall = 20663,
            XPMMoney = 20664, XPMRISKINPUT = 20665, XPMRISKPOSITIONS = 20666, XPM_SPANHOLD = 20667, XPM_SPANREQUIRE = 20668, XltOptCallEntry = 20669, XltOptCallUpload = 20670, XltOptionCallRequest = 20671,
            XltOptionCoreRequest = 20672, XltOptionCoreUpdate = 20673, XltOptionMgtDashboard = 20674, tCurrencyLimitReport = 20675, tDPSRReport = 20676, tFOrderCancel = 20677, tFOrderConfirmation = 20678, tIndexLimitReport = 20679,
            /// <summary>
            /// The last three members, 20685 to 20687, close the run, which leaves Trade_Report's
            /// 20688 as the highest value in the enum.
            /// </summary>
            tLimitReport = 20680, tNFULMarginReport = 20681, tOrderCancel = 20682, tUnSettledPosReport = 20683, tcOrderconfirm = 20684, ExchangeSubscriptionStatusRefresh = 20685, ignGetNdSyncOpenCalls = 20686, ignGetNdSyncHitlist = 20687
        }
        /// <summary>
        /// SessionId is set to 1 and the rest count on, so TranCode is 2, RequestId 3,
        /// CompressStatus 4, NoOfRec 5, TotalNoOfRec 6, Error 7, Exchange 8 and Count 9, with 0
        /// unnamed.
        /// </summary>
        public enum TradeResponseHeader
        {
            SessionId = 1, TranCode, RequestId, CompressStatus, NoOfRec, TotalNoOfRec, Error, Exchange, Count
        }
        /// <summary>
        /// Unknown is -1 and the next three count on from it, Restricted 0, FeedTrade 1 and
        /// FeedOnly 2, before AMOEntry is set to 3; so default(TradeStatus) is Restricted, not
        /// Unknown or None.
        /// </summary>
        public enum TradeStatus
        {
            Unknown = -1, Restricted, FeedTrade, FeedOnly,
            AMOEntry = 3, Active = 4, Allowed = 5, CannotOpen = 6, Checked = 7, Close = 8, Closed = 9, Connecting = 10,
            DISABLED = 11, Default = 12, Disable = 13, Disconnected = 14, EQ = 15, Enabled = 16, ExceptionalForDeposit = 17, HalfHolidayOpen = 18,
            /// <summary>
            /// Logout aliases LogOut at 21, None aliases NONE at 23 and NotAllowed aliases
            /// NOT_ALLOWED at 24, while Close at 8 and Closed at 9 remain different values here.
            /// </summary>
            Hidden = 19, INACTIVE = 20, LogOut = 21, Logout = LogOut, MarketWatchView = 22, NONE = 23, NOT_ALLOWED = 24, NRI = 25,
            NonTradeable = 26, None = NONE, Normal = 27, NotAllowed = NOT_ALLOWED, NotAvailable = 28, NotLoggedIn = 29, NotSpecified = 30, NotStarted = 31,
            NotTraded = 32, Nscreener = 33, OBRITIA = 34, OPEN = 35, OPEN_MKT = 36, Off = 37, Offline = 38, OnLine = 39,
            /// <summary>
            /// Online aliases OnLine at 39 and Open aliases OPEN at 35, while OpenMarket and
            /// OPEN_MKT are separate numbers, 40 and 36; nothing carries over from Status, where
            /// Open is 1.
            /// </summary>
            Online = OnLine, Open = OPEN, OpenMarket = 40, OpenNet = 41, Pending = 42, PreOpen = 43, PreOpenContinue = 44, Room = 45,
            SHIFTING = 46, STOP = 47, SemiOnline = 48, Started = 49, SwingTrader = 50, Trade = 51, TradingStop = 52, UnAvailable = 53,
            UnLocked = 54, Undefined = 55, ViewMode = 56, ViewOnly = 57, tsCash = 58
        }
        /// <summary>
        /// Starts at 1, so 0 is unnamed; mti and itm are 1 and 2, followed by DP 3, GroupTrasfer 4
        /// and MARGIN_TO_DP 5.
        /// </summary>
        public enum TransferType
        {
            mti = 1, itm = 2,
            DP = 3, GroupTrasfer = 4, MARGIN_TO_DP = 5
        }

        /// <summary>
        /// Shares its first three numbers with ToolKey, then places StartDateTime through EndPrice
        /// at 3 to 8 and adds RightExtn, LeftExtn and Snap2Price at 9 to 11, members ToolKey lacks.
        /// </summary>
        public enum TrenToolKey
        {
            LineType = 0 ,GraphName = 1, LineName = 2, StartDateTime = 3, 
            StartTime = 4, StartPrice = 5, EndDateTime =6, 
            EndTime =7, EndPrice =8, RightExtn =9, LeftExtn = 10,
            Snap2Price = 11
        }

        /// <summary>
        /// The numbers do not follow declaration order: InitiatedDate is 6, UniqueId through
        /// ToolCondition are 10 to 15, TriggerPrice 17, TriggerDate 18, then PriceFlag,
        /// OrderSettingWnd and ValidityDate at 19 to 21, so 0 to 5, 7 to 9 and 16 are unnamed.
        /// </summary>
        public enum TriggerAlertResponse
        {
            UniqueId = 10, GraphKey = 11, ToolKey = 12, ToneKey = 13,InitiatedDate=6,
            TriggerDate = 18,TriggerPrice = 17, PriceCondition = 14, ToolCondition = 15, PriceFlag = 19,
            OrderSettingWnd = 20, ValidityDate = 21
        }

        /// <summary>
        /// Explicit values with gaps at 4, 7 and 10, and the names it shares with
        /// TriggerAlertResponse carry different numbers here, GraphKey being 2 against 11, so a
        /// value of one enum cannot be cast to the other and keep its meaning.
        /// </summary>
        public enum TriggerInfo
        {
            CustId = 0, UniqueId = 1, GraphKey = 2, ToolKey = 3, PriceCondition = 5, ToolCondition = 6, TriggerPrice = 8, Triggertime = 9, OrderSetting = 11
        }
        /// <summary>
        /// Success is the only member and is 9, so zero, the default value, and every other number
        /// are unnamed.
        /// </summary>
        public enum UnlockFlag
        {
            Success = 9
        }
        /// <summary>
        /// Unknown is 0 by implicit count, Normal 1, PowerBroker 5 and DNTExecutive 16, and the
        /// rest are numbered 17 upward to COBPOA at 234, with aliases such as Admin, Broker or
        /// Client reusing an earlier member's number.
        /// </summary>
        public enum User
        {
            Unknown, Normal = 1, PowerBroker = 5, DNTExecutive = 16, 
            ACCO = 17, ACE = 18, ADMIN = 19, APPL = 20, ASP = 21, Active = 22, Admin = ADMIN, AdminLogin = 23,
            AdminUser = 24, Administrator = 25, Advance = 26, AdvancedLoginUser = 27, Advisor = 28, Advisory = 29, AdvisoryUser = 30, Apex = 31,
            AsBroker = 32, Azure = 33, BACKOFFICE = 34, BDMUsr = 35, BO = 36, BOSetup = 37, BRANCH = 38, BROKER = 39,
            BackOffice = BACKOFFICE, BackOfficeOnly = 40, Basic = 41, Bdhead = 42, Blank = 43, Books = 44, Branch = BRANCH, BranchHead = 45,
            BranchManager = 46, BranchTrader = 47, BranchUser = 48, Broker = BROKER, BrokerCommonlogin = 49, BrokerDealer = 50, Browser = 51, C = 52,
            CHILDHEAD = 53, CL5 = 54, CLIENT = 55, CLIENT_VIP = 56, CLWS = 57, CM = 58, CO = 59, CONN = 60,
            CallAndTradeUser = 61, CentralAdmin = 62, ChannelB = 63, ChannelD = 64, ChannelPartner = 65, Classic = 66, Client = CLIENT, CoBroker = 67,
            CommonReport = 68, CpToFnO = 69, CurrencyPRO = 70, Customer = 71, DEALER = 72, DEMO = 73, DIRECT = 74, DP = 75,
            Dealer = DEALER, DealerA = 76, DealerHouse = 77, DealerRole = 78, Dealers = 79, Default = 80, Demat = 81, DemoSetup = 82,
            DemoUser = 83, DirectInstitutional = 84, Disctrade = 85, EBroker = 86, EMPLOYEE = 87, ENABLERESTRICT = 88, EQ = 89, EQWithBulkOrder = 90,
            Employee = EMPLOYEE, End = 91, External = 92, FIREFOX = 93, FME = 94, FX = 95, FamilyUser = 96, FastTrackUser = 97,
            Fortune = 98, Franchise = 99, Franchisee = 100, FranchiseeFnO = 101, Freedom = 102, GalvetroModel = 103, GalvetroSecurities = 104, HEADBRANCH = 105,
            HYPERTT = 106, IBT = 107, IIFL = 108, IIFLCMS = 109, INA = 110, INSTITUTIONAL = 111, ITS_PLUS = 112, Ignite = 113,
            InhouseAdmin = 114, InquiryUser = 115, Institutional = INSTITUTIONAL, InstitutionalAux = 116, Intermediary = 117, Intern = 118, Investor = 119, KYC = 120,
            KnowledgeBase = 121, LIVE = 122, Landedor = 123, LeT = 124, Live = LIVE, MCXPRO = 125, MCXSXKarvy = 126, MT = 127,
            MainCTCL = 128, Manager = 129, Master = 130, MobileDP = 131, Mobileclient = 132, NBFC = 133, NONE = 134, NORMAL = Normal,
            NSEROAM = 135, NSE_CM_API = 136, NSE_FO_API = 137, New = 138, NonPoaClient = 139, None = NONE, ON_LINE = 140, Observer = 141,
            Offline = 142, OfflineUser = 143, Online = ON_LINE, OnlineInvestor = 144, OnlineTradeX = 145, OnlineTradingPortal = 146, Operations = 147, OptionFut = 148,
            Owner = 149, PARENT_USER = 150, PARTNER = 151, PELRALIX_CALL = 152, PRIME = 153, PRIYAM = 154, ParticipantFnO = 155, Partner = PARTNER,
            PartnerBranch = 156, Pelralix = 157, PelralixPlus = 158, PelralixReactiveMobile = 159, PelralixUser = 160, Portal = 161, PortfolioManager = 162, Preferred_Broker = 163,
            Private = 164, ProfessionalClient = 165, ProfessionalTrader = 166, Pronto = 167, Provider = 168, RBI = 169, RE = 170, RESEARCHACCOUNT = 171,
            RETAIL = 172, RM = 173, RMS = 174, RWealth = 175, RealCashUser = 176, ReferenceUser = 177, RegisteredClient = 178, Remisier = 179,
            RemoteUser = 180, Reporting = 181, Retail = RETAIL, RiskRandomise = 182, SALES_BROKER = 183, SB = 184, SBTrader = 185, SFSBullion = 186,
            SIMULATOR = 187, SIUDLCL01MF = 188, SIUDRET01MF = 189, SKS = 190, SL = 191, SS5 = 192, STAFF = 193, SUPER = 194,
            SUPERVISOR = 195, SWAYAM = 196, Sb = SB, Self = 197, Sh = 198, Smart_Trader = 199, Smart_Trader_NRI = 200, Stl = 201,
            StlLite = 202, SubBroker = 203, SubDealer = 204, Super = SUPER, SuperUser = 205, Support = 206, Switchover = 207, Syndicate = 208,
            TRADER_PRO_USER = 209, TS = 210, TSS = 211, TT = 212, TTWEB = 213, TT_PLUS = 214, TWS = 215, TailSell = 216,
            Terminal = 217, Test = 218, TommyClient_User = 219, TradeTiger = 220, TradeTigerPlus = 221, Trader = 222, TryModeUser = 223, User = 224,
            VERXLUser = 225, ValleNo = 226, Valtavo = 227, VendorUser = 228, VersalTrader = 229, ViewOnlyUser = 230, WWI = 231, WithStockAccount = 232,
            /// <summary>
            /// client and dealer are lower-case aliases of CLIENT and DEALER, as is the name after
            /// iWebB2B of its capitalised form, while iWebB2B at 233 and COBPOA at 234 are new
            /// values.
            /// </summary>
            client = CLIENT, dealer = DEALER, iWebB2B = 233, pelralix = Pelralix, COBPOA = 234
        }

        /// <summary>
        /// Begins with the same names as User but different numbers: PowerBroker is 2 and
        /// DNTExecutive 3 here against 5 and 16 in User, so of those four leading names only
        /// Unknown 0 and Normal 1 survive a cast from one enum to the other.
        /// </summary>
        public enum UserType
        {
            Unknown, Normal = 1, PowerBroker = 2, DNTExecutive = 3,
            ADMIN = 4, ADVISOR = 5, ANDROID_USER = 6, APIDealer = 7, APP = 8, Admin = ADMIN, AdminUser = 9, Advisor = ADVISOR,
            Advisory = 10, AdvisoryUser = 11, AdvisoryUser_Client = 12, Associate = 13, Association = 14, B2B = 15, B2CUser = 16, B3Commodity = 17,
            B3Trade = 18, BH = 19, BLADE_BO = 20, BRANCH = 21, BROKER = 22, BackOffice = 23, BackOfficeAgent = 24, Branch = BRANCH,
            BranchAdmin = 25, BranchUser = 26, Broker = BROKER, BrokerUser = 27, BronzeUser = 28, CASH = 29, CIL = 30, CLIENT = 31,
            CMI = 32, CO = 33, COMMODITIES_ONLINE_TRADING_USER = 34, COUser = 35, CURRENCY = 36, Client = CLIENT, Corporate = 37, Customer = 38,
            CustomerLogin = 39, DEALER = 40, DEALER_USER = 41, DP = 42, Dealer = DEALER, Demo = 43, Distributor = 44, Drv = 45,
            DrvMgr = 46, EQUITY_OFFLINE_TRADING_USER = 47, EQUITY_ONLINE_TRADING_USER = 48, EXCHG = 49, EXPERT = 50, Employee = 51, Exchange = 52, G = 53,
            General = 54, Guest = 55, HNI = 56, HO = 57, HT = 58, IB = 59, IBT = 60, Institutional = 61,
            Invester = 62, Investor = 63, Live = 64, LocationUI = 65, MASTER = 66, MFADMIN = 67, MT = 68, MTAG = 69,
            MTWAG = 70, MULTI = 71, Management = 72, Mini = 73, NORMAL = Normal, None = 74, NormalClient = 75, PAMM = 76,
            PB = 77, ParentFranchisee = 78, ParentPartner = 79, Partner = 80, Pelralix_Dotcom = 81, PlanUser = 82, Prime = 83, Pro = 84,
            RESEARCH_USER = 85, RETAIL = 86, RETAIL_USER = 87, RM = 88, RMS = 89, RegisteredClient = 90, RemoteTrading = 91, Retail = RETAIL,
            RetailClient = 92, RightUser = 93, SEBI_POA = 94, SIL = 95, SUBADMIN = 96, SUBBROKER = 97, Sdealer = 98, SemiB2CUser = 99,
            /// <summary>
            /// SubAdmin, SubBroker and Sub_Broker alias upper-case members, so SubBroker and
            /// Sub_Broker both equal SUBBROKER at 97, while Sub at 102 is a different value.
            /// </summary>
            SilverUser = 100, StockBroker = 101, Sub = 102, SubAdmin = SUBADMIN, SubBroker = SUBBROKER, Sub_Broker = SUBBROKER, TERMINAL = 103, TLUser = 104,
            TRADER = 105, Tiger = 106, TigerEasy = 107, TradeVillageUser = 108, Trader = TRADER, USER_TYPE_APP = 109, USER_TYPE_DIRECT = 110, User = 111,
            Viewer = 112, WCLIENT = 113, Worker = 114, WriteUser = 115
        }
        /// <summary>
        /// None is 0 and so the default, followed by All 1, Exclude 2, MaskField 3 and HeaderOnly 4
        /// by implicit count.
        /// </summary>
        public enum VerboseLogFormat
        {
            None, All, Exclude, MaskField, HeaderOnly
        }

        /// <summary>
        /// Chart 0, Confirmation 1 and OpenChart 2 are all explicit, and default(ViewDetail) is
        /// Chart.
        /// </summary>
        public enum ViewDetail
        {
            Chart = 0, Confirmation = 1,
            OpenChart = 2
        }
    }
}
