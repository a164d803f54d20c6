using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        public enum Server
        {
            Feed, Trade
        }
        /// <summary>
        /// No is 0, so default(ServerResponseStatus) is No.
        /// </summary>
        public enum ServerResponseStatus
        {
            No, Yes
        }
        /// <summary>
        /// Field positions for a set-alert response, 0 to 5.
        /// </summary>
        public enum SetAlertResponse
        {
            UniquID = 0, GraphKey = 1, ToolKey = 2, PriceCondition = 3,
            ToolCondition = 4, Percentage = 5
        }
        /// <summary>
        /// Description text matches what is shown to the user. Most entries differ from the member
        /// name only by spacing.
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
            [System.ComponentModel.Description("IncrementValue")]
            IncrementValue=6,
        }

        /// <summary>
        /// All is 0 and is default(SettingsFile). The member names are used as they stand, spelling
        /// included.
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
            NewsAndEvents = 11
        }

        /// <summary>
        /// Codes start at 1, so 0 has no name.
        /// </summary>
        public enum ShortExCode
        {
            NC = 1, NF = 2, BF = 3, BC = 4, NX = 5, MX = 6, MF = 7,
             GE = 8, RN = 9, RM = 10
        }
        /// <summary>
        /// The backing type is short. Casting an int outside the short range truncates.
        /// </summary>
        public enum SnapXL : short
        {
            ROWDELETED, COLUMNDELETED, ROWCOPIED, COLUMNCOPIED, CELLCOPIED, CELLPASTED, NONE
        }
        /// <summary>
        /// 10054, 10060, 10061 and 10065 are the standard Windows Sockets error numbers for
        /// connection reset, timeout, refused and no route. 700 is not a Winsock code. Members are
        /// listed out of numeric order.
        /// </summary>
        public enum SocketErrorCode
        {
            Success = 0,
            INFFileTooLong = 700,
            RemoteHostUnReachable = 10060,
            ConnectionRefused = 10061,
            ConnectionResetByPeer = 10054,
            NoRouteToHost = 10065,
 
        }

        /// <summary>
        /// Unknown is -1, so default(Status), and any uninitialised field of this type, reads as
        /// PreOpen (0), not Unknown.
        /// </summary>
        public enum Status
        {
            Unknown = -1,
            PreOpen = 0,
            Open = 1,
            Closed = 2,
            AHOpen = 3,
        }

        /// <summary>
        /// The backing type is short. Values are implicit and run from 0 (InitiateLogin) to 5
        /// (Authorization).
        /// </summary>
        public enum StayLoginError : short
        {
            InitiateLogin,
            PasswordChanged,
            AccountLocked,
            PasswordExpired,
            AccountDeactivated,
            Authorization
        }

        /// <summary>
        /// Fields start at 1, so 0, which is also default(StockIdeaResponseFields), has no name.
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
        /// Explicit values run without gaps from 0 to 90. A new study needs the next free number,
        /// and an existing number must not change.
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
        }

        /// <summary>
        /// Explicit values 0 to 6. Normal, at 0, is the default.
        /// </summary>
        public enum SubProduct
        {
            Normal = 0, Scalping = 1, PMS = 2, AmiBrokerBridge = 3, 
            StrategyMarketWatch = 4,AdvanceOptionChain=5,ExcelWithOrder=6 
        }
        /// <summary>
        /// Implicit values 0 to 3. None is the default.
        /// </summary>
        public enum TOTPRegistration
        {
            None, NotRegister, RegisteredOnMode, RegisteredOffMode
        }
        /// <summary>
        /// Values are implicit and run from 0 in declaration order. Inserting or reordering a
        /// member renumbers every later module, which changes any value held as an integer.
        /// </summary>
        public enum TTModules
        {
            ActionWatch, AdvMarketSummary, AddScrip, AdminReport, AWL, BulkOrder,
            Chart, ExchangeIndices, HotList, Indices, Login, MarketDepth, MarketSummary, MarketWatch, StrategyMarketWatch, MenuContainer, MFAddScrip, MFMarketWatch,
            MFOrder, MFOrderReport, OptionCalculator, OptionStationAnalysis, Order, OrderReport, PriceAlert, PingUtility, ResearchMessage, Scanner,
            ScripMasterDownloader, SpanCalculator, Graph, GraphStudies, Ticker, TickQuery, ReportCash, ReportCommodity, ReportFNO, ReportMF, UserSettings,
            VersionDownloader, Research, General, Messenger, TTAPI, OptionChain, RelativeStrength, TradeCalculator, PortFolioGreeksWatch, AdvanceOptionChain,
            StrategyMonitor, Ignite, Strategy, Ribbon, HeatMap, AmiBrokerBridge, NewsNevents, StockInvestor, SmartSearch, DOCF, StockView, UserAPI, XLT, XLTOption, TradeHunter, AggregateOI, EzyOption,CeveatScanner,DATRScanner
        }
        /// <summary>
        /// Starts at 8, so Rate is 9, Diff is 10 and Quantity is 11 by implicit increment.
        /// </summary>
        public enum TickerQuery
        {
            ScripCode = 8, Rate, Diff, Quantity
        }

        /// <summary>
        /// Field positions 0 to 2.
        /// </summary>
        public enum ToneKey
        {
            SoundFileName = 0, DisplayInterval = 1, RemindMe = 2
        }
        /// <summary>
        /// Field positions for a drawing-tool record. See TrenToolKey for the trend-line layout,
        /// which uses different positions.
        /// </summary>
        public enum ToolKey
        {
            LineType = 0, GraphName = 1, LineName = 2, Price = 3, 
            RetracementPerc = 4, StartDateTime=5, StartTime=6,StartPrice=7, EndDateTime=8,EndTime=9,EndPrice=10
        }

        public enum ToolType
        {
            General, TrendLine, Retracement, Symbol, Letter, VerticalLine, HorizontalLine, Label, Signal, SignalCaption,
            /// <summary>
            /// FibonacciExtension is 10 and FreeLine jumps to 17, so 11 to 16 have no name. Every
            /// member after FreeLine counts up from 17, ending at RectangleBox = 35. Inserting a
            /// member before FreeLine shifts only 11 to 16. Inserting after it renumbers everything
            /// that follows.
            /// </summary>
            FibonacciExtension, FreeLine = 17, DemandZone, SupplyZone, Entry, Target1, Target2, Stoploss, Entry2, PitchFork, ChartBook, NewsSymbol, ChartToolBar,ChartData,FreeHand,FibFan,FibArc,MeasureTool,FibTime,RectangleBox
        }
        /// <summary>
        /// Values 1, 2 and 4 are powers of two, but the enum has no [Flags]. An OR such as
        /// PriceAbove | PriceBelow gives 3, which has no name, and ToString prints "3".
        /// </summary>
        public enum ToolsCondition
        {
            /// <summary>
            /// The Description text is what gets read through reflection for display, so it can
            /// change without changing the stored number.
            /// </summary>
            [System.ComponentModel.Description("Above The Tool")]
            PriceAbove =1, [System.ComponentModel.Description("Below The Tool")]
            PriceBelow=2, [System.ComponentModel.Description("Price in Tool Range(+/-)")]
            PriceinTools=4
        }
        /// <summary>
        /// This enum has the same numbers and descriptions as ToolsCondition. Both must stay in
        /// step wherever values pass between them.
        /// </summary>
        public enum ToolsConditionWithouTouch
        {
            [System.ComponentModel.Description("Above The Tool")]
            PriceAbove =1, [System.ComponentModel.Description("Below The Tool")]
            PriceBelow=2, [System.ComponentModel.Description("Price in Tool Range(+/-)")]
            PriceinTools=4
        }
        /// <summary>
        /// Response field positions 9 to 36. Positions below 9 have no name here.
        /// </summary>
        public enum TradeConfirmationTick
        {
            ExchangeCodeTradeServer = 9 ,CustomerID = 10, MsgLength = 11, AckCode = 12, PelralixOrderID = 13, CustomerID2 = 14, ErrorMessage = 15, ExchangeOrderID = 16, ExchangeGTDDate = 17,
            DisclosedQty = 18, BuySellIndicator = 19, OrderQty = 20, OrderRemainingQty = 21, OrderPrice = 22, OrderExeNumber = 23, OrderExeQuantity = 24, OrderExePrice = 25, CounterTradeOrderNumber = 26,
            PelralixScripCode = 27, InstrumentType = 28, Symbol = 29, ExpiryDate = 30, StrikePrice = 31, OptionType = 32, OpenClose = 33, CoverUncover = 34, ExchangeDateTime = 35, ProductCode = 36
        }


        /// <summary>
        /// Implicit values 0 to 2.
        /// </summary>
        public enum TradeRequest
        {
            TradeServerPrimConn, TradeServerPrimReq, TradeServerSeconReq
        }

        /// <summary>
        /// Codes in this enum are not unique, so a switch cannot carry two of the names that share
        /// a value, and ToString on a shared value may return either name. Shared pairs include
        /// 1015, 1859, 1143, 1010, 905, 906, 908 and 909.
        /// </summary>
        public enum TradeRequestTranCode 
        {
            /// <summary>
            /// ThreadAbort is written with leading zeros, but it is just 0, which is also
            /// default(TradeRequestTranCode).
            /// </summary>
            ThreadAbort = 000000, DNTInfo = 1002, GTDNCDEXDate = 1003, UnlockUser = 1004, GTDMCXDate = 1005,
            /// <summary>
            /// LoginResponseNew and LoginNew are both 1015, so a received 1015 cannot tell them
            /// apart.
            /// </summary>
            CustomerInfo = 1006, LoginResponse = 1000, LoginResponseNew = 1015, AdminUserInfo = 1001, AdminPBList = 1010,
            /// <summary>
            /// LoginNew repeats the value of LoginResponseNew.
            /// </summary>
            ClientRM = 1011, APILogin = 1013, UnlockUserNew = 1014, LoginNew = 1015, StaySignOn = 1016, LogOff = 1018, LoginReConnect = 1050, UnlockUserStaySignIn = 1051,
            SpanCalculatorNSEFO = 1228, SpanCalculatorMCXFO = 1430, SpanCalculatorNCDEXFO = 1530, SpanCalculatorNCCurr = 1270, SpanCalculatorBSEFO = 1728,
            Subscription = 1931, ModuleRights = 1932, ModuleParam = 1933, Subscribe = 1934,
            BulkOrderNseCash = 1800, BulkOrderNseFO = 1801, BulkOrderBseCash = 1802, BulkOrderBseFO = 1803, BulkOrderMcx = 1804,
            BulkOrderNcdex = 1805, BulkOrderNcCurr = 1806, BulkOrderMxCurr=1807,
            ExchangeAcknowledgement = 1901, MessageFromServer = 1905,OptionNew=1909,
            NewOrder = 1100, ModifyOrder = 1101, CancelOrder = 1102,
            NewMPCOrder = 1103, ModifyMPCOrder = 1104, NewOrderAH = 1105, ModifyOrderAH = 1106, CancelOrderAH = 1107,
            NewOrderAHBse = 1305, ModifyOrderAHBse = 1306, CancelOrderAHBse = 1307, NewOrderNseFO = 1200, NewOrderBse = 1300,NewOrderMcx=1400, NewOrderNcdex = 1500,
            ModifyOrderNseFO = 1201, ModifyOrderBse = 1301, ModifyOrderMcx=1401, ModifyOrderNcdex = 1501,
            CancelOrderNseFO = 1202, CancelOrderBse = 1302, CancelOrderMcx=1402, CancelOrderNcdex = 1502, NewOrderBseFO = 1700, ModifyOrderBseFO = 1701, CancelOrderBseFO = 1702,
            InsertBTPTnCondition = 1750,
            NseCashRptOrder = 1120, NseCashRptOrderHistory = 1121, NseCashRptOrderdetails = 1122, NseCashRptTrade = 1123, NseCashRptNetPosition = 1124, NseCashRptTurnover = 1125,
            NseCashRptObligation = 1126, NseCashRptShareobligation = 1127, NseCashRptDpsr = 1128, NseCashRptDpsr_Dp = 1129, NseCashRptDpsr_Sr = 1130,
            NseCashRptLedger = 1131, NseCashRptScripsummarystatement = 1132, NseCashRptMarginReport = 1133,
            NseCashRptUnsettledpositions = 1134, NseCashRptIntradaylimit = 1135, NseCashRptInvestment = 1136, NseCashRptMargin = 1137, NseCashRptInvestmentscriplevel = 1138,
            NseCashRptMarginscriplevel = 1139, NseCashRptScripsummarydatewisestatement = 1140,
            NseCashRptDptoMargint = 1141, NseCashRptMargintoDp = 1142, NseCashRptFundTransfer = 1143, 
            NseCashMaxtoInvestment = 1147, NseCashDpNCBCTransfer = 1148,RptEQScripMargin=1149,RptFOTurnOverSummary=1150, RequestFOTurnOverSummary=1151
            ,RequestRMCustPosition=1152,RptEQMultiScripMargin=1153,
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
            CommReportOrder = 1420, CommReporttrade = 1423, CommReportorderhistory = 1421, CommReportturnover = 1424,
            CommReportlimitstatement = 1426, CommReportfundtransferrequest = 1428,CommReportulwisemarginrpt = 1429,
            //Administartion Reports
            AdminRptOrder = 1844, AdminRptTrade = 1845, AdminRptPosition = 1846,
            AdminRptTradeDetailNSE = 1821, AdminRptTradeDetailBSE = 1827, AdminRptTradeDetailNSEFO = 1824,
            AdminRptTradeDetailMCXFO = 1833, AdminRptTradeDetailNCDEXFO = 1836,
            AdminDPSRRpt = 1850, AdminDPSRDetailRpt = 1852,
            AdminMcxFnoRptOrder = 1853, AdminMcxFnoRptTrade = 1854, AdminMcxFnoRptPosition = 1855,
            AdminMcxRptMargin = 1859,
            AdminNcdexFnoRptOrder = 1856, AdminNcdexFnoRptTrade = 1857, AdminNcdexFnoRptPosition = 1858,
            /// <summary>
            /// AdminComLimitStRpt is 1859, the same value as AdminMcxRptMargin.
            /// </summary>
            AdminCashLimitStRpt = 1849, AdminComLimitStRpt = 1859,
            AdminUnsettledPos = 1880, AdminUnsettledPosWS = 1881,
            AdminIntraDayMargin = 1860, AdminULWiseMargin = 1861,
            //P-Type Reports: 
            AdminPTYPECashRptOrder = 9012, AdminPTYPECashRptTrade = 2, AdminPTYPECashRptPosition = 9022, AdminPTYPECashRptPositionNew = 9023,
            AdminPTYPEFnoRptOrder = 9032, AdminPTYPEFnoRptTrade = 5, AdminPTYPEFnoRptPosition = 9042,
            /// <summary>
            /// AdminPTYPEDPSRRpt is 905, which is also CashDpsrRPT.
            /// </summary>
            AdminPTYPEDPSRRpt = 905, AdminPTYPEDPSRDetail = 9052,
            AdminPTYPELimitStRpt = 9072, AdminPTYPECommLimitStRpt = 9074,
            AdminPTYPEEMFLimitStRpt=9088,
            AdminPTYPELimitStRptNew = 9089,
            /// <summary>
            /// AdminPTYPEUnsettledPos is 906, which is also CashUnsettRPT.
            /// </summary>
            AdminPTYPEUnsettledPos = 906,
            /// <summary>
            /// These are 908 and 909, which are also CashIntraLmtRPT and DerULWiseMgnRPT.
            /// </summary>
            AdminPTYPEIntradayMargin = 908, AdminPTYPEUlWiseMargin = 909,
            BulkOrderBSETradeModi=1303,
            GeneralError = 1902, ReportError = 1903, MultipleLogin = 1904, HeartBeat = 1953,SecondaryPortMapping = 1970, SecondaryPortConnection = 1971,ModuleTCode=1921,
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
            /// <summary>
            /// MFFundTransfer is 1143, which is also NseCashRptFundTransfer.
            /// </summary>
            MFSIPOrderHistory = 1630, MFFundTransfer = 1143, MFNewOrder = 1600, MFSOPNewOrder = 1601, MFSOPUpdateOrder = 1602,
            MFNomineeDetails = 1631,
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
            DelPortfolio = 18013, DelStock = 18014, EditPortfolioName = 18015, EditStocks = 18016,
            //CMS
            CMSCoreData = 19001, CenMsgDeltaDownload = 19002,
            CustDetailsTurnoverSever = 20003, AdminTurnoverDetails = 20004,
            //Stock View
            StockViewScrips = 20050, StockViewCoreData = 20051, StockViewDeltaDownload = 20052,
            StockViewTechnicalView = 20053, StockViewFundamentalView = 20054,
            StockViewMarketView = 20055, StockViewFinancials = 20056, StockViewNewsView = 20058,
            /// <summary>
            /// StockViewIndexView (20057) is listed after StockViewNewsView (20058). Order in the
            /// source does not affect the values.
            /// </summary>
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

            LoginNewResponse = 1052, OTPGenrate =1053, OTPTOTPValid= 1054, OTPActivate= 1055, TwoFASUCCESS= 1056, UnLockOTPTOTPValid= 1058,UnLockOTA=1059, APRestrictionMessage = 11011
        }
        /// <summary>
        /// SessionId is 1 and the others follow implicitly, so TranCode is 2 and Count is 9. There
        /// is no member for 0.
        /// </summary>
        public enum TradeResponseHeader
        {
            SessionId = 1, TranCode, RequestId, CompressStatus, NoOfRec, TotalNoOfRec, Error, Exchange, Count
        }
        /// <summary>
        /// Unknown is -1, which makes Restricted 0 and default(TradeStatus). FeedTrade is 1 and
        /// FeedOnly is 2.
        /// </summary>
        public enum TradeStatus
        {
            Unknown = -1, Restricted, FeedTrade, FeedOnly
        }
        /// <summary>
        /// Values start at 1, so 0 has no name.
        /// </summary>
        public enum TransferType
        {
            mti = 1, itm = 2
        }

        /// <summary>
        /// Positions differ from ToolKey. For example, StartDateTime is 3 here and 5 there, so a
        /// trend-line record cannot be read with ToolKey indexes.
        /// </summary>
        public enum TrenToolKey
        {
            LineType = 0 ,GraphName = 1, LineName = 2, StartDateTime = 3, 
            StartTime = 4, StartPrice = 5, EndDateTime =6, 
            EndTime =7, EndPrice =8, RightExtn =9, LeftExtn = 10,
            Snap2Price = 11
        }

        /// <summary>
        /// These are field positions in a trigger-alert response and are not in declaration order.
        /// InitiatedDate is 6, and 7 to 9 and 16 are unused. A reader indexing the parsed fields
        /// must use these exact numbers.
        /// </summary>
        public enum TriggerAlertResponse
        {
            UniqueId = 10, GraphKey = 11, ToolKey = 12, ToneKey = 13,InitiatedDate=6,
            TriggerDate = 18,TriggerPrice = 17, PriceCondition = 14, ToolCondition = 15, PriceFlag = 19,
            OrderSettingWnd = 20, ValidityDate = 21
        }

        /// <summary>
        /// Field positions for trigger information. Positions 4, 7 and 10 have no name.
        /// </summary>
        public enum TriggerInfo
        {
            CustId = 0, UniqueId = 1, GraphKey = 2, ToolKey = 3, PriceCondition = 5, ToolCondition = 6, TriggerPrice = 8, Triggertime = 9, OrderSetting = 11
        }
        /// <summary>
        /// Success is the only named value, so any other unlock result has no member.
        /// </summary>
        public enum UnlockFlag
        {
            Success = 9
        }
        /// <summary>
        /// User and UserType share member names but not numbers. For example, PowerBroker is 5 here
        /// and 2 in UserType. Casting one enum to the other through int gives a wrong or unnamed
        /// member, so convert by name or by an explicit mapping.
        /// </summary>
        public enum User
        {
            /// <summary>
            /// Unknown gets the implicit value 0, which is also default(User).
            /// </summary>
            Unknown, Normal = 1, PowerBroker = 5, DNTExecutive = 16 
        }

        public enum UserType
        {
            /// <summary>
            /// Unknown is 0, and the remaining members run 1 to 3.
            /// </summary>
            Unknown, Normal = 1, PowerBroker = 2, DNTExecutive = 3
        }
        /// <summary>
        /// Implicit values 0 to 4. None, at 0, is the default.
        /// </summary>
        public enum VerboseLogFormat
        {
            None, All, Exclude, MaskField, HeaderOnly
        }

        /// <summary>
        /// Chart is 0 and is the default.
        /// </summary>
        public enum ViewDetail
        {
            Chart = 0, Confirmation = 1
        }
    }
}
