/*
 * Defines the numeric codes, field positions and option lists the messaging code works with, as
 * enums nested in the partial Constants class, plus two parameterless delegate types. The
 * message-layout enums, such as the tick, Heckyl, scanner and order-confirmation structs, give
 * each field a fixed number, most often counted upward from 8. RequestTranCode and
 * RequestTranscodeForPartialByteResponse give transaction codes. A member with no explicit value
 * takes the previous member's value plus one, so declaration order is part of its value. In
 * several enums an alias placed mid-list resets that count, which makes later members share values
 * with earlier ones.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// This class contains all the constants used for the Messaging 
    /// purpose for different tran codes
    /// </summary>
    public partial class Constants
    {
        #region Enums

        /// <summary>
        /// Numbered from 8. ConditionCode to IsLastPacket take 8 to 12 with the same values in
        /// HeckylDataStruct, HeckylEarningsDataStruct, HeckylNewsDataStruct and HeckylEventTimer,
        /// so only the members from 13 on differ between these layouts.
        /// </summary>
        public enum HeckylCorporateActionStruct
        {
            ConditionCode = 8,
            Version = 9,
            TotalRecords = 10,
            CurrentRecords = 11,
            IsLastPacket = 12,
            /// <summary>
            /// Exchange and Token sit at 13 and 14 here, as in the data, earnings and news layouts;
            /// HeckylEventTimer uses 13 and 14 for EventDate and EventDetail instead.
            /// </summary>
            Exchange = 13,
            Token = 14,
            ExchangeDate = 15,
            Purpose = 16,
            Value = 17,
            BookClosureStartDat = 18,
            BookClosureEndDate = 19,
            RecordDate = 20
        }

        /// <summary>
        /// Differs from HeckylNewsDataStruct from position 15 on. IsRatingAgency takes 15 here, so
        /// Link, CompanyName and PubDate sit one higher (16, 17, 18) than in the news layout.
        /// Source and Title meet again at 19 and 20.
        /// </summary>
        public enum HeckylDataStruct
        {
            ConditionCode = 8,
            Version = 9,
            TotalRecords = 10,
            CurrentRecords = 11,
            IsLastPacket = 12,
            Exchange = 13,
            Token = 14,
            IsRatingAgency = 15,
            Link = 16,
            CompanyName = 17,
            PubDate = 18,
            Source = 19,
            Title = 20
        }

        /// <summary>
        /// The longest Heckyl layout, ending with Year at 28. Each percentage member directly
        /// follows its base figure, e.g. NetQOQ 19 then NetQoQPerChg 20, and RevYOY 26 then
        /// RevYOYPerChg 27.
        /// </summary>
        public enum HeckylEarningsDataStruct
        {
            ConditionCode = 8,
            Version = 9,
            TotalRecords = 10,
            CurrentRecords = 11,
            IsLastPacket = 12,
            Exchange = 13,
            Token = 14,
            StandAloneConsolidate = 15,
            Quater = 16,
            MarketCap = 17,
            NetCurrent = 18,
            NetQOQ = 19,
            NetQoQPerChg = 20,
            NetYOY = 21,
            NetYOYPerChg = 22,
            RevCurrent = 23,
            RevQOQ = 24,
            RevQOQPerChg = 25,
            RevYOY = 26,
            RevYOYPerChg = 27,
            Year = 28
        }

        /// <summary>
        /// Has no Exchange or Token. After the shared 8 to 12 header it uses 13 to 15 for the event
        /// fields, so those numbers mean different fields here than in the other Heckyl layouts.
        /// </summary>
        public enum HeckylEventTimer
        {
            ConditionCode = 8,
            Version = 9,
            TotalRecords = 10,
            CurrentRecords = 11,
            IsLastPacket = 12,
            EventDate = 13,
            EventDetail = 14,
            RegionName = 15
        }

        /// <summary>
        /// Every member has an explicit value from 0 to 27 with no gaps and no repeats, so moving a
        /// line does not change any value. None at 0 is also the value of an unset field of this
        /// type.
        /// </summary>
        public enum HeckylInMW
        {
            None = 0,
            News = 1,
            Events = 2,
            CorpAct = 3,
            NewsEvents = 4,
            NewsCorp = 5,
            NEC = 6,
            EventsCorp = 7,
            All = 8, AllHeckylAvailable = 9, BseEarnings = 10, BseNContest = 11, BseNews = 12, BseNewsnNseNews = 13, Earning = 14, EarningnGreenNews = 15,
            EarningnRedNews = 16, EarningnRednnGreenNews = 17, GreenNews = 18, Iceberg = 19, Normal = 20, NormalIceberg = 21, NormalSweeping = 22, NseNContest = 23,
            NseNews = 24, RednGreenNews = 25, Sweeping = 26, SweepingIceberg = 27
        }

        /// <summary>
        /// Sentiment at 18 appears only in this layout; Link is 15 here, against 16 in
        /// HeckylDataStruct.
        /// </summary>
        public enum HeckylNewsDataStruct
        {
            ConditionCode = 8,
            Version = 9,
            TotalRecords = 10,
            CurrentRecords = 11,
            IsLastPacket = 12,
            Exchange = 13,
            Token = 14,
            Link = 15,
            CompanyName = 16,
            PubDate = 17,
            Sentiment = 18,
            Source = 19,
            Title = 20
        }

        /// <summary>
        /// None is 0 and the implicit members count up from it in declaration order: NB 1, NS 2, up
        /// to SBTPlusTsl 16 and BUYMax 17. A member inserted before the end therefore renumbers
        /// every member after it.
        /// </summary>
        public enum IgOrderType
        {
            None,
            NB,
            NS,
            IgB,
            IgS,
            BB,
            BS,
            BM,
            SM,
            BTB,
            BTS,
            EMFBuy,
            EMFSell,
            BBTPlus,
            SBTPlus,
            BBTPlusTsl,
            SBTPlusTsl,
            BUYMax, BUY_AFTER_MARKET, BUY_BIGTRADEPLUS, BUY_BIGTRADEPLUSTSL, BUY_BRACKET, BUY_EMF, BUY_GTD, BUY_GTD_LIMIT,
            BUY_IgniteON, BUY_VAIBHAV, BUY_VAIBHAV_2L, BUY_VAIBHAV_STP, BigTradePlusBuy, BigTradePlusSell, BigTradePlusWithTSLBuy,
            BigTradePlusWithTSLSell, Bracket, BracketBuy, BracketOrderBuy, BracketOrderLimit, BracketOrderLimitOS, BracketOrderSell, BracketOrderStopLoss,
            BracketOrderStopLossOS, BracketQuick, BracketSell, BracketTSLBuy, BracketTSLSell, BracketTrailingSlOrderBuy, BracketTrailingSlOrderSell, BracketWithTSLBuy,
            BracketWithTSLSell, BreakoutBuy, BreakoutBuyTT, BreakoutSell, BreakoutSellTT, BtBuy, BtSell, Buy,
            BuyBtSpread, BuyBto, BuyNews, BuyTSLBtSpread, CLBO, CLSO, CRBO,
            Call_BTST_BUY, Call_BTST_SELL, Call_Good, Call_Good_SELL, Call_Intraday, Call_Intraday_SELL, Call_Scalping, Call_Scalping_SELL,
            Cover, CoverOrderBuy, CoverOrderLimit, CoverOrderSell, CoverOrderStopLoss, CoverQuick, E, EGBO,
            EGSO, IgAdd0, IgAdd2, IgCancelBreakEven, IgExecuteAfterSqOff, IgExecuteBeforeSqOff, IgExit100, IgExit50,
            IgNewBreakEven, IgNone, IgReBuy, IgReSell, IgniteBuy, IgniteSell, L, LB,
            LS, M, MAXpBuy, MAXpSell, Market, MarketOrder, NEW, NEW_BUY,
            NEW_SELL, Normal, NormalBuy, NormalOrderLimit, NormalOrderStopLoss, NormalQuick, NormalSell,
            OCOOrderBuy, OCOOrderSell, OTAOTC, OTC, OneCancelsOther, OneCancelsOtherLimit, OneCancelsOtherStopLoss, Order,
            Plan, PlanQuick, Put_BTST_BUY, Put_BTST_SELL, Put_Good, Put_Good_SELL, Put_Intraday, Put_Intraday_SELL,
            Put_Scalping, Put_Scalping_SELL, REGULARLIMIT, REGULAR_LIMIT_ORDER, REGULAR_MARKET_ORDER, Regular, RegularBuy, RegularSell,
            SBO, SELLMax, SELL_AFTER_MARKET, SELL_BIGTRADEPLUS, SELL_BIGTRADEPLUSTSL, SELL_BRACKET, SELL_EMF, SELL_GTD,
            SELL_GTD_LIMIT, SELL_IgniteON, SELL_VAIBHAV, SELL_VAIBHAV_2L, SELL_VAIBHAV_STP, SHORTKEY, SLBO,
            SLLIMIT, SLSO, Sell, SellBtSpread, SellBto, SellNews, SellTSLBtSpread,
            SimpleBuy, SimpleBuyCnc, SimpleBuyMis, SimpleBuyNrml, SimpleOrder, SimpleSell, SimpleSellCnc, SimpleSellMis,
            SimpleSellNrml, SlQuick, SlmQuick, StopLoss, TgtStoplossOrderBuy, TgtStoplossOrderSell,
            /// <summary>
            /// These five aliases come after all implicit members, so they reuse existing values
            /// without shifting any: BUY_MAX equals BUYMax (17) and NONE equals None (0). When a
            /// value has two names, Enum.ToString and Enum.GetName may return either one.
            /// </summary>
            BUY_MAX = BUYMax, BuyEmf = BUY_EMF, NONE = None, SELL_MAX = SELLMax, SellEmf = SELL_EMF
        }

        /// <summary>
        /// Positions start at 0 here and run without gaps to igniteSqrOffDateTime at 13, unlike the
        /// layouts counted from 8.
        /// </summary>
        public enum IgnitePerformanceResponse
        {
            igniteTradeType = 0,
            ignitExchange = 1,
            igniteSegment = 2,
            igniteScripname = 3,
            igniteBuysell = 4,
            igniteQty = 5,
            igniteExecPrice = 6,
            igniteOrderStatus = 7,
            igniteSkDate = 8,
            igniteSqrOffPrice = 9,
            igniteSqrOffDate = 10,
            igniteFinalStatus = 11,
            igniteCustomerId = 12,
            igniteSqrOffDateTime = 13
        }

        /// <summary>
        /// Starts at 9 and runs to 13, so positions 0 to 8 have no member here.
        /// </summary>
        public enum IgniteRiskAnalyze
        {
            CCBalance = 9,
            TradingStyle = 10,
            CapitalAllocation = 11,
            RiskPerTradePercenrage = 12,
            RiskPerTradeRupees = 13
        }

        /// <summary>
        /// Only the first ten members, FiveMin at 0 to Monthly at 9, carry a DescriptionAttribute;
        /// no member after them has one.
        /// </summary>
        public enum IgniteScannerTimeFrame
        {
            [Description("30 Days 5 Min")] FiveMin,

            [Description("30 Days 15 Min")] FifteenMin,

            [Description("30 Days 30 Min")] ThirtyMin,

            [Description("30 Days 60 Min")] SixtyMin,

            [Description("30 Days 90 Min")] NintyMin,

            [Description("30 Days 120 Min")] OneHundredTwentyMin,

            [Description("30 Days 240 Min")] TwoHundredAndFortyMin,

            [Description("Daily")] Daily,

            [Description("Weekly")] Weekly,

            [Description("Monthly")] Monthly,
            /// <summary>
            /// An alias resets the implicit count. DAILY = Daily is 7, so DailyTimeFrame becomes 8
            /// and EodBody 9, the values of Weekly and Monthly, and EodLite becomes 10, like
            /// ANNUALLY. Later Intraday = INTRADAY is 21, so MonthlyTimeFrame becomes 22, like
            /// Interday. WEEKLY = Weekly is 8, so WeeklyTimeFrame becomes 9, like Monthly. Members
            /// that share a value compare equal, and a switch listing both as case labels does not
            /// compile.
            /// </summary>
            ANNUALLY, DAILY = Daily, DailyTimeFrame, EodBody, EodLite, EodStyle, Ever, FIFTEEN_MINUTE,
            FIVE_MINUTE, FOREVER, FifteenMinutes, FifteenMinutesTimeFrame, FiveMinutes, FiveMinutesTimeFrame, HALFYEARLY, INTRADAY,
            Interday, Intraday = INTRADAY, MonthlyTimeFrame, NONE, None = NONE, ONE_MINUTE, OneMinutes, OneMinutesTimeFrame,
            QUARTELY, SixtyMinutesTimeFrame, TenMinutesTimeFrame, ThirtyMinutes, ThirtyMinutesTimeFrame, ThreeMinutesTimeFrame, TwentyfiveMinutes, WEEKLY = Weekly,
            WeeklyTimeFrame
        }

        /// <summary>
        /// Intraday is 0, so an unset field of this type reads as Intraday rather than None, which
        /// is 3.
        /// </summary>
        public enum IgniteStyle
        {
            Intraday,
            ControlEnvironment,
            Swing,
            None
        }

        /// <summary>
        /// EQ starts at 1 and no member has 0, so default(InstrumentType) has no name and prints as
        /// 0. FO to MM take 2 to 5 implicitly, and the explicit COM = 6 continues that run without
        /// a gap.
        /// </summary>
        public enum InstrumentType
        {
            EQ = 1,
            FO,
            CM,
            CC,
            MM,
            COM = 6, COMMODITY = 7, CURRENCY = 8, FUTIDX = 9, FUTSTK = 10, Future = 11, OPTCUR = 12, OPTFUT = 13,
            OPTIDX = 14, OPTSTK = 15, Options = 16
        }

        /// <summary>
        /// NA, ACCOUNTOPENED and LOCKED have the same values, 0, 1 and 2, as in KYCRefreshStatus.
        /// The two enums are separate types, so comparing them needs a cast.
        /// </summary>
        public enum KYCDormantRevoke
        {
            NA,
            ACCOUNTOPENED,
            LOCKED,
            SUSPENDED,
            REVOKE_INPROCESS, SUCCESSFULLY_REVOKED
        }

        /// <summary>
        /// Like every KYC enum in this class it starts with NA at 0, so an unset field reads as NA.
        /// The members run 0 to 6 in declaration order.
        /// </summary>
        public enum KYCDormantStatus
        {
            NA,
            DORMANT,
            DORMANTLOCKED,
            DORMANTSUSPENDED,
            ACCOUNT_ESIGN_PENDING, KYC_RECORD_NOT_FOUND, NRI_MANUAL_UPDATION
        }

        /// <summary>
        /// Description text and numeric value are unrelated here. FortyEight carries the text "48"
        /// but has the value 6, and FiftyOne carries "51" but has 9. NA, Pending, Received and X
        /// carry no description.
        /// </summary>
        public enum KYCIndicator
        {
            NA,

            [Description("DORMANT")] DORMANT,

            [Description("KYC REFRESH")] KYC_REFRESH,

            [Description("DORMANT REVOKE")] DORMANT_REVOKE,

            [Description("KYC COMPLETED")] KYC_COMPLETED,

            [Description("TRIGGER EVENT")] TRIGGER_EVENT,

            [Description("48")] FortyEight,

            [Description("49")] FortyNine,

            [Description("50")] Fifty,

            [Description("51")] FiftyOne,
            Pending, Received, X
        }

        public enum KYCRefreshStatus
        {
            NA,
            ACCOUNTOPENED,
            LOCKED
        }

        /// <summary>
        /// NOTIFYTRIGGEREVENT's description has spaces between the words, while
        /// TRIGGEREVENTCOMPLETE's description matches its name exactly.
        /// </summary>
        public enum KYCTriggerEventStatus
        {
            NA,

            [Description("NOTIFY TRIGGER EVENT")] NOTIFYTRIGGEREVENT,

            [Description("TRIGGEREVENTCOMPLETE")] TRIGGEREVENTCOMPLETE
        }

        /// <summary>
        /// Every value is implicit, from WBKT at 0 to ValueToday at 21. Enum.ToString yields the
        /// member name as written, e.g. "MyGTD".
        /// </summary>
        public enum LinkName
        {
            WBKT,
            WTSL,
            MyGTD,
            BKT,
            BKTTSL,
            DPToPledge,
            AlgoTradeing, BKTCALLS, BKTOrder, BKTTSLPage, BracketOrder, CancelAll, CndOrderwithBracketDemo, ESBLink,
            Explanation, GTDWebPage, TSLArticle, TSLOrder, TrailingSL, TrailingStopLossOrder, VTDArticle, ValueToday
        }

        /// <summary>
        /// Backed by byte, so every value fits in one byte and the type can hold at most 256
        /// distinct values. Disconnect at 0 is the default.
        /// </summary>
        public enum LoginAction : byte
        {
            Disconnect,
            Message,
            SetCaption,
            LogOff,
            AutoLogin,
            LDErrorMsg,
            CloseLoginWindow,
            LDInfoMsg
        }

        /// <summary>
        /// Count is 14, the number of members before it. It stays equal to that number only while
        /// it remains last and the members above keep their implicit values.
        /// </summary>
        public enum MarketIndices
        {
            Code,
            Name,
            IndexValue,
            HighIndex,
            LowIndex,
            OpenIndex,
            CloseIndex,
            PerChange,
            YearHigh,
            YearLow,
            NoOfUpMove,
            NoOfDownMove,
            TurnOver,
            ChangeIndicator,
            Count
        }

        /// <summary>
        /// Explicit positions 0 to 8 that match what implicit numbering would give, so reordering
        /// the lines does not change any value.
        /// </summary>
        public enum MarketIndicesCURR
        {
            Token = 0,
            ScripName = 1,
            Instrument = 2,
            BidPrice = 3,
            AskPrice = 4,
            DealPrice = 5,
            PrevClose = 6,
            PriceChange = 7,
            PerecentageChange = 8
        }

        /// <summary>
        /// None at 0 is the default; the categories take 1 to 8.
        /// </summary>
        public enum MFCategory
        {
            None,
            NFO,
            FMP,
            TaxSavingSchem,
            Sector,
            Equity,
            Debt,
            Arbitrage,
            Blanced
        }

        // Order type
        public enum MFOrderTradeType
        {
            /// <summary>
            /// NB is 0 and each later member counts up. CN ends the first run at 10, Cancel
            /// continues at 11, and Switch closes the list at 19.
            /// </summary>
            NB,
            SIP,
            FSIP,
            RM,
            SW,
            PC,
            MSIP,
            MSOP,
            CSIP,
            CSOP,
            CN,
            Cancel, FSIPCancel, FSIPModify, FSIPPurchase, Purchase, Redeem, SIPCancel, SIPPurchase,
            Switch
        }

        /// <summary>
        /// NormalBuy is 0, and None sits in the middle of the list, so an unset field of this type
        /// reads as NormalBuy, not None.
        /// </summary>
        public enum MFOrderType
        {
            NormalBuy,
            SIP,
            FLEXISIP,
            Redeem,
            Switch,
            Purchase,
            ModifySIP,
            ModifySOP,
            CancelSIP,
            CancelSOP,
            Cancel,
            AddToWatch, AdditionalPurchaseOrder, AfterMarketOrder, Buy, CancelSTP, CancelSWP, FSIPCancel, FSIPModify,
            FSIPPurchase, ISPSB, LimitOrder, Lumpsum, MarketOrder, NewOrder, None, Pause,
            PurchaseOrder, RedeemOrder, RedeemSWPOrder, Redemption, SIPCancel, SIPModify, SIPOrder, SIPPurchase,
            SUB, SWP, Sell, SellMax, SellSelect, StopLossLimit, StopLossMarketOrder,
            /// <summary>
            /// SWITCH = Switch is last, so it shares 4 with Switch without moving any other member.
            /// </summary>
            SwitchBetweenOrder, SWITCH = Switch
        }

        /// <summary>
        /// Positions count up from SchemeCode at 8 to SchCodeAMC at 53.
        /// </summary>
        public enum MFTickStruct
        {
            SchemeCode = 8,
            MFCode,
            MFName,
            /// <summary>
            /// Holds position 11 so SchemeName stays at 12; removing it would move every later
            /// member down by one.
            /// </summary>
            Dummy,
            SchemeName,
            AmcCode,
            RegCode,
            FundMan,
            Object,
            Type1,
            Type2,
            Type3,
            TypeSp,
            Nature,
            Nat_Sp,
            IssuseDate,
            CloseDate,
            FaceVal,
            MinInvt,
            IncrInvt,
            RedmDate,
            Sip,
            SkFlag,
            MinInvtMult,
            IncrInvtMult,
            MinInvtSIP,
            IncrInvtSIP,
            SipDate,
            PurchaseCutOffTime,
            ReedemCutOffTime,
            PurchaseAvailable,
            ReedemAvailable,
            SwitchAvailable,
            MinRedemptionAmount,
            NfoFlag,
            NAVRs,
            NAVDate,
            FiftyTwoWeekHigh,
            FiftyTwoWeekLow,
            NRIFlag,
            MinRedeemUnit,
            Rating,
            SIPAvailable,
            MinRedeemAmtMulti,
            MinRedeemUnitMulti,
            SchCodeAMC
        }

        // To Identify the column number for various user course
        public enum MWColmnNumbers
        {
            /// <summary>
            /// Exchange is pinned to 0 and the rest count up, ending with SettlementPrice at 54.
            /// Each value is a column number, so inserting a member in the middle shifts every
            /// later column.
            /// </summary>
            Exchange = 0,
            ShortExchangeName,
            ScripCode,
            ScripName,
            PerChange,
            Difference,
            AvgRate,
            InstrumentType,
            LastTradedQty,
            Current,
            BidQty,
            BidPrice,
            OfferPrice,
            OfferQty,
            Open,
            High,
            Low,
            Close,
            FiftyTwoWeekLow,
            FiftyTwoWeekHigh,
            LastUpdatedTime,
            LastTradedTime,
            LastTradedDate,
            Qty,
            TotalBuyQty,
            TotalSellQty,
            OIDifference,
            OIDifferencePercentage,
            CompanyName,
            POpen,
            PHigh,
            PLow,
            PClose,
            PQuantity,
            TurnOver,
            LotSize,
            UpperCiruit,
            LowerCircuit,
            Underlying,
            OpenInterest,
            PriceTickSize,
            PriceQuotation,
            CallOrPut,
            PrevVal,
            StrikePrice,
            ExpiryDate,
            PivotRes3,
            PivotRes2,
            PivotRes1,
            Pivot,
            PivotSup1,
            PivotSup2,
            PivotSup3,
            DATR,
            SettlementPrice
        }

        //TranCode 7214, for Market Summary Response
        public enum MarketSummaryType
        {
            /// <summary>
            /// TopTraded is 0, BestTraded 1 and WorstTraded 2; the members on the next line
            /// continue from 3 to 9.
            /// </summary>
            TopTraded,
            BestTraded,
            WorstTraded,
            CornerEvent, ExcEvent, MarketEvent, OPTNTHOITransaction, Oicrossing, Oiwiseheat, VolumeWiseHeat
        }

        // To identify content in Market watch action
        public enum MarketWatchAction
        {
            /// <summary>
            /// Buy is 0 and the first run counts up to CompanyInfo at 11 and then BSMenuStatus at
            /// 15.
            /// </summary>
            Buy,
            Sell,
            ShortSell,
            Modify,
            Pending,
            Cancel,
            CommTurnOver,
            FNOTurnOver,
            NCCurrTurnOver,
            Netposition,
            ScripMargin,
            CompanyInfo,
            /// <summary>
            /// BUY = Buy resets the count to 0, so BuyAction is 1, BuyMWOrder 2 and BuyStarted 3,
            /// the same values as Sell, ShortSell and Modify. Enum.ToString on 1 may then give
            /// either name, and a switch with both Sell and BuyAction as case labels does not
            /// compile.
            /// </summary>
            AdvanceBuyOrderToolBarAction, AdvanceSellOrderToolBarAction, AitView, BSMenuStatus, BUY = Buy, BuyAction, BuyMWOrder, BuyStarted,
            CashPositionBookAction, CommodityTurnover, CurrencyTurnover, EXIT, EvtStartMarketWatch, FinalReport, FnO, History,
            /// <summary>
            /// NetPosition = Netposition resets the count to 9, so Newclicked becomes 10, like FnO,
            /// and OrderBookAction becomes 11, like History and CompanyInfo.
            /// </summary>
            ModifyMWOrder, NONE, NetPosition = Netposition, Newclicked, OrderBookAction, POSITIONLOOKUP, PRICEINQUIRY, PositionBookAction,
            Proceed, ReversalPlaceOrderToolBarAction, SellAction, SellMWOrder, SellStarted, ShortSellStarted, Split, SquareOff,
            SquareOffAction, TradeInformationAction, TurnOverSummaryAction, Turnover, WS_ALERTTOTRADE, WS_BUY, WS_CALLAUCTION, WS_CALLNPUT,
            WS_ONLYBUY, WS_ONLYSELL, WS_OPTIONCHAIN, WS_PREOPEN, WS_PRICEALERT, WS_SELL, WS_SHTS, WS_SPANCALCULATOR
        }

        /// <summary>
        /// The numbers differ from MsgBoxIcon, where Information is 4. A cast between the two types
        /// keeps the number, not the name, so Information (0) becomes Asterisk.
        /// </summary>
        public enum MessageBoxIconName
        {
            Information = 0, // Icon symbol type
            Error = 1,
            Warning = 2,
            Question = 3
        }

        /// <summary>
        /// MSg is pinned to 0 and is the default; None comes last at 4.
        /// </summary>
        public enum ModelType
        {
            MSg = 0,
            Research,
            Ignite,
            OTAIntraday,
            None
        }

        //TranCode 7502, 7503, 7504, 7505
        public enum ModifiedNDeleteInfo
        {
            /// <summary>
            /// Positions are counted from 0 to 5, unlike ModifyAlertResponse, which starts at 9.
            /// </summary>
            UniqueId = 0,
            ResponseStatus = 1,
            Message = 2,
            Graphkey = 3,
            ToolKey = 4,
            UpdatedTime = 5
        }

        //tran code 3031
        public enum ModifyAlertResponse
        {
            /// <summary>
            /// Only four positions are named, and they skip 10 and 13, so those fields have no
            /// member here. RequestTranCode.SetAlert carries the 3031 code noted above.
            /// </summary>
            uniqueId = 9,
            ResponseStatus = 11,
            Graphkey = 12,
            updatedTime = 14
        }

        public enum MsgBoxButton
        {
            /// <summary>
            /// OK is 0 and the default; the button sets follow in order up to AbortRetryIngore at
            /// 5.
            /// </summary>
            OK, // Button type
            OKCancel,
            YesNo,
            YesNoCancel,
            RetryCancel,
            AbortRetryIngore
        }

        public enum MsgBoxIcon
        {
            /// <summary>
            /// Values run in declaration order from Asterisk at 0 to Warning at 8, so Error is 1
            /// and Information 4.
            /// </summary>
            Asterisk,
            Error,
            Exclamation,
            Hanld,
            Information,
            None,
            Question,
            Stop,
            Warning
        }

        /// <summary>
        /// Counts up from Token at 8 to PerChange at 37.
        /// </summary>
        public enum NCTickStruct
        {
            Token = 8,
            BookType,
            TradeStatus,
            VolTradedQty,
            LastTradedPrice,
            NetChangeIndicator,
            PriceChange,
            LastTradeQuantity,
            LastTradeTime,
            AvgTradePrice,
            Quantity1,
            Price1,
            Quantity2,
            Price2,
            ClosingPrice,
            OpenPrice,
            HighPrice,
            LowPrice,
            YearlyHigh,
            YearlyLow,
            UpperCkt,
            LowerCkt,
            PrevTrdTime,
            TradedQty,
            TotalBuyQty,
            TotalSellQty,
            CktPercentage,
            setlementPrice,
            PriceChangeNew,
            PerChange
        }

        /// <summary>
        /// Matches NCTickStruct from Token at 8 through LowPrice at 25, then diverges: CostOfCarry1
        /// takes 26 here, so PrevTrdTime is 33 instead of 30 and PerChange 42 instead of 37. After
        /// LowPrice, a name shared by the two enums does not mean a shared position.
        /// </summary>
        public enum NFTickStruct
        {
            Token = 8,
            BookType,
            TradeStatus,
            VolTradedQty,
            LastTradedPrice,
            NetChangeIndicator,
            PriceChange,
            LastTradeQuantity,
            LastTradeTime,
            AvgTradePrice,
            Quantity1,
            Price1,
            Quantity2,
            Price2,
            ClosingPrice,
            OpenPrice,
            HighPrice,
            LowPrice,
            CostOfCarry1,
            CostOfCarry2,
            SpotPrice,
            OITime,
            OI,
            OIHigh,
            OILow,
            PrevTrdTime,
            TradedQty,
            PreviousOI,
            OIDifference,
            OIDiffPercentage,
            TotalBuyQty,
            TotalSellQty,
            setlementPrice,
            PriceChangeNew,
            PerChange
        }

        /// <summary>
        /// Normal is 0 and the members count up; the first implicit run reaches CANCELLED at 17,
        /// COMMODITY_MODIFY_PENDING at 18 and Cancel at 19.
        /// </summary>
        public enum NewOrderStatus
        {
            Normal,
            Bracket,
            TrailingStopLoss,
            Ignite,
            IgniteSquareOff,
            BracketWithTSL,
            TSL,
            ATC,
            ATCSquareOff,
            ATCNormal,
            AMO_PENDING, AWAITING, Active, BasketOrder, BasketOrderIceberg, BasketOrderNormal, BuyToHalt, CANCELLED,
            /// <summary>
            /// Cancelled = CANCELLED resets the count to 17, so CboTriggerReceived becomes 18 and
            /// ClosingPending 19, the values of COMMODITY_MODIFY_PENDING and Cancel. Each later
            /// alias on these lines resets the count to its target's value in the same way.
            /// </summary>
            COMMODITY_MODIFY_PENDING, Cancel, Cancelled = CANCELLED, CboTriggerReceived, ClosingPending, Completed, ConvertedInNewOrder, Default,
            EXECUTED, Edit, ErrorMsg, ExpandedFast, Expired, ExpiredPMT, Fill, Fresh,
            GTTNew, Generate, Halt, INIT, IgniteOrder, Initiated, InsufficientFund, IsNew,
            LeverageInitialAction, MARKET_PENDING, MODIFY, MODIFY_PENDING, Modify = MODIFY, ModifyError, ModifyPending = MODIFY_PENDING, ModifyProcessing,
            NEW, New = NEW, NewAdvanceTriggerPending, OFFLINE_PENDING, OPEN, OPERATION, Oco, Open = OPEN,
            Opo, OrderTemplateBuy, OrderTemplateSell, Orderbook, PARTFPENDING, PB_PENDING, PENDING, PartialTraded,
            PartiallyExecutedExpired, Pending = PENDING, PendingApproval, PendingFinalAction, PendingInitialAction, PendingMFOrderStatus, PendingModify, PendingVerification,
            Place, Product_Bracket, Product_NormalOrder, Product_Vaibhav, Product_Vaibhav_TwoLeg, Queued, REJECTED, RERB,
            Registered, Rejected = REJECTED, Reorder, RequestReceivedAtServerOrIacpt, Requested, Resubmit, Revise, SLMGenerate,
            SLOPEN, SLPARTFPENDING, SLPENDING, SLTriggerPending, STRATEGY_PENDING, SellToHalt, SqOffToHalt, TRADE,
            TRIGGERPENDING, TradeConfirmed, Traded, TriggerReceived, UserInitiatedRecall
        }

        /// <summary>
        /// Values are explicit except MACROEVENTS, which takes 2 as NEWS + 1, and IPONEW, which
        /// takes 9 as CA + 1. No member has 3 to 7 or 10 to 12. IPOUP (14) is declared after
        /// IPOOPEN (16), so declaration order is not value order. News = NEWS shares 1, and
        /// UpcomingIPO = UPCOMINGIPO shares 55.
        /// </summary>
        public enum NewsNeventsModuleType
        {
            //1	NEWS
            //2	FACTIVA
            //3	UPGRADE/DOWNGARDE
            NEWS = 1,

            MACROEVENTS,

            CA = 8,

            IPONEW,

            EARNINGS = 13,

            //15	FNA
            FNA = 15,

            //IPO Coverage
            //14	IPO UPDATES:-
            //16	IPO ON OPEN
            //17	IPO ON LIST
            IPOOPEN = 16,

            IPOUP = 14,

            IPOTOBELIST = 17,

            //18	NEXT 3 DAYS EVENTS
            NETODAYSEVENTS = 18,

            //19	EARNINGS - BY COMPANY
            EARNINGSQUARTER = 19,
            Alert = 20, AllNews = 21, BoardMeetWindow = 22, CA_NEWS_RELEVANT = 23, Cash = 24, CorpActionWindow = 25, EARNINGS_NEWS_RELEVANT = 26, EDPWindow = 27,
            EarningsWindow = 28, Events = 29, Factbooks = 30, GLOBAL_EVENTS_NEWS_RELEVANT = 31, HotStockWindow = 32, IPOWindow = 33, IPO_NEWS_RELEVANT = 34, MWEvents = 35,
            MWNews = 36, MacroWindow = 37, Market_Watch = 38, NEWLISTINGIPO = 39, NEWS_Snapquote_Cash = 40, NEWS_Snapquote_Commodity = 41, NEWS_Snapquote_Currency = 42, NEWS_Snapquote_FO = 43,
            NSEWBEXCCorporateNews = 44, NSEWBEXCDividendNews = 45, NSEWBEXCGeneralNews = 46, NSEWBEXCResultNews = 47, NewListings = 48, News = NEWS, OPENNOWIPO = 49, OpenIPO = 50,
            Reports = 51, ResearchWindow = 52, TOBELISTEDIPO = 53, TobeListed = 54, UPCOMINGIPO = 55, UpcomingIPO = UPCOMINGIPO, highLow = 56, mKTnEWS = 57,
            priceFreeze = 58, valueAtRiskPFCircuit = 59,
            UIEvents = 60, SME = 61, IPO = 62, Deals = 63
        }

        /// <summary>
        /// FN to FE take 1 to 6 implicitly, and the explicit run from Announcement = 7 continues
        /// without a gap. News = NEWS shares 18 but moves nothing, because RESULT is pinned to 19.
        /// </summary>
        public enum NewsTypes
        {
            FN = 1,
            ER,
            CE,
            Nw,
            I,
            FE,
            Announcement = 7, BLOCKDEALS = 8, BONUS = 9, BoardMeeting = 10, CompanyResults = 11, CorporateAction = 12, DIVIDEND = 13, Events = 14,
            ExMessage = 15, ExMessageXml = 16, ExchangeAnnouncement = 17, NEWS = 18, News = NEWS, RESULT = 19, Results = 20, StarStock = 21
        }

        /// <summary>
        /// Transcode takes position 8 here, where the other layouts put their first data field; the
        /// rest follow up to PriceTickSize at 15.
        /// </summary>
        public enum OHLCQ
        {
            Transcode = 8,
            PrevDayOpen,
            PrevDayHigh,
            PrevDayLow,
            PrevDayClose,
            PrevDayQuantity,
            DATR,
            PriceTickSize
        }

        /// <summary>
        /// Takes no arguments and returns bool. When several handlers are combined into one
        /// delegate instance, invoking it returns only the last handler's result.
        /// </summary>
        public delegate bool OnInactiveLockHandler();

        /// <summary>
        /// Takes no arguments and returns nothing, so any method of that shape can be attached.
        /// </summary>
        public delegate void OnNCDEXGTDDatesChangedHandler();

        /// <summary>
        /// Exchange through ErrorMessage take 8 to 14 explicitly, without gaps.
        /// </summary>
        public enum OrderAck
        {
            Exchange = 8,
            OrderDateTime = 9,
            OrderID = 10,
            RMMCode = 11,
            ErrNo = 12,
            Error = 13,
            ErrorMessage = 14
        }

        /// <summary>
        /// Starts at 9, not 8. CustomerID is pinned to 10, which matches implicit numbering, and
        /// the rest count up to LowerPrice at 39. CustomerID and CustomerID2 name different
        /// positions, 10 and 17.
        /// </summary>
        public enum OrderConfirmationTick
        {
            ExchangeCodeTradeServer = 9,
            CustomerID = 10,
            MsgLength,
            AckCode,
            PelralixOrderID,
            ExchangeOrderID,
            ExchangeCode,
            SegmentCode,
            CustomerID2,
            PelralixScripCode,
            BuySell,
            OrderQty,
            RemainingQty,
            TradeQty,
            DisclosedQty,
            DisclosedRemainingQty,
            OrderPrice,
            TriggerPrice,
            TradePrice,
            TradeID,
            ExchangeDateTime,
            ExchangeGTD,
            ExchangeGTDDate,
            ChannelCode,
            ChannelUser,
            ErrorMessage,

            /// <summary>
            /// The members after the blank line continue the count from ErrorMessage at 34, so
            /// OrderTrailingPrice is 35; the blank line has no effect on numbering.
            /// </summary>
            OrderTrailingPrice,
            OrderTargetPrice,
            UpperPrice,
            ChildSLPrice,
            LowerPrice
        }
        /// <summary>
        /// The two implicit members land where the explicit numbering expects them: FullyExecuted
        /// follows Pending 0 and is 1, and PartlyExecuted follows Expired 5 and is 6. These numbers
        /// do not match OrderStatus, where Pending is 1 and FullyExecuted 3, so a cast between the
        /// two types changes the meaning. Afterhour (9) and AfterHour (10) differ only in letter
        /// case and have different values.
        /// </summary>
        public enum OrderCurrentType
        {
            Pending = 0,
            [Description("Fully Executed")]FullyExecuted,
            Cancel = 2,
            Cancelled = 3,
            Rejected = 4,
            Expired = 5,
            [Description("Partly Executed")]PartlyExecuted,
            Triggered = 7,
            Freezed = 8,
            Afterhour = 9,
            AfterHour = 10,
            InProcess = 11
        }

        /// <summary>
        /// Starts at 10 and counts up to Ncdex at 14; no member has 0, so
        /// default(OrderExchangeType) has no name.
        /// </summary>
        public enum OrderExchangeType
        {
            NseCash = 10,
            NseFno,
            BseCash,
            MCX,
            Ncdex
        }

        public enum OrderPriceType
        {
            Limit,
            Market,
            /// <summary>
            /// LIMIT = Limit resets the count to 0, so LMT becomes 1, the value of Market,
            /// Limitorder becomes 2, like CL, and Ltt 3, like DEPTH. MARKET = Market then resets
            /// the count to 1, so MKT is 2, MarketBuySell 3, and the count runs on to QUICK at 8.
            /// </summary>
            CL, DEPTH, EXCH_QUOTE_LMT, LIMIT = Limit, LMT, Limitorder, Ltt, MARKET = Market,
            MKT, MarketBuySell, MarketWithProtection, Marketprice, Normal, NormalDayOrder, QUICK
        }

        /// <summary>
        /// Backed by uint, so no value can be negative; Normal at 0 is the default.
        /// </summary>
        public enum OrderRefType : uint
        {
            Normal,
            OneLeg,
            TwoLeg,
            AmiBroker, INTERNET, OneClick, Strategy
        }

        /// <summary>
        /// Spot at 1 up to Put at 4; 0 has no name.
        /// </summary>
        public enum OrderSettingsType
        {
            Spot = 1,
            Future,
            Call,
            Put
        }

        /// <summary>
        /// Pending to InProcess take 1 to 6 implicitly, and the explicit Amended = 7 continues.
        /// Rejected = REJECTED shares 14, while Submitted and partial are pinned, so the alias
        /// moves nothing.
        /// </summary>
        public enum OrderStatus
        {
            Pending = 1,
            PartlyExecuted,
            FullyExecuted,
            Triggered,
            Cancelled,
            InProcess,
            Amended = 7, CANCELLED_AFTER_MARKET = 8, COMPLETED = 9, Matched = 10, NewOrder = 11, OPEN = 12, OPEN_AFTER_MARKET = 13, REJECTED = 14,
            Reject = 15, Rejected = REJECTED, Submitted = 16, partial = 17
        }

        public enum OrderTradeType
        {
            /// <summary>
            /// B is 0 and None is 8. All ten aliases on the last line follow every implicit member,
            /// so each only adds a second name for an existing value, e.g. NONE is 8, like None.
            /// </summary>
            B,
            S,
            SS,
            BM,
            SM,
            TSL,
            BKT,
            IgControl,
            None,
            BMP,
            SMP,
            ADVANCE_BUY, ADVANCE_SELL, AMO, AO, AfterMarket, Algo, Amobuy, Auction,
            Auto, BO, BOSELL, BOTH, BRACKET, BUY, BUYCOVER, BUYLIQUIDATE,
            BUYLORDER, BUYMIS, BY, BlockDealRightsSubscriptionBuy, BlockDealRightsSubscriptionSell, BookProfitBookLoss,
            BracketOrder, BracketSLTP, Btbuy, Btsell, BuyBack, BuyFreshSingle, BuyMkt,
            BuySquareOff, BuySquear, CO, COVER, Cash, CashIntraday, Confirm,
            Delivery, DisclosedQty, ETBuy, EndOfSession, FREEZBUY, FREEZSELL, FS, FnO,
            ForcedExit, GoodTillCancel, GoodTillDate, HO, HS, IOC, Intraday, LONG,
            LONGEXIT, MFEx365_360Sell, MFEx90Sell, MF_BOTH, MF_BUY, MF_SELL, MIS, MTF,
            Margin, MarginBuy, MarginIntraday, MarginPlus, MarginSell, Market, Modify, NA,
            NORMAL, NoneSelected, NormalOrder, OCO, OTAOTC, OTC,
            Ordinary, OverNightOrder, PerProSquareOff, Pledge, Proceed, REST_MODIFY_EXECUTED, RSS, RefOrder,
            Regular, RolledOver, SAM, SAMBUY, SAMSELL, SBYT, SELL, SELLCONDORDER,
            SELLCOVER, SELLLIQUIDATE, SELLMARGIN, SELLMIS, SELLMORDER, SHORT, SHORTEXIT, SHORTSELL,
            SIP, SL, SQF, SQUAREOFF, SQUAREOFFSELL, STOPLOSS,
            SellFreshSingle, SellMkt, SellPerProSquareOff, SellSquareOff, SellSquear, Square,
            StopLossBuy, StopLossSell, TSLADVORDER, TrailingStopLossOrder, UPDATE,
            Both = BOTH, Bracket = BRACKET, Buy = BUY, Cover = COVER, NONE = None, Normal = NORMAL, SQUARE_OFF = SQUAREOFF, Sell = SELL, Short = SHORT, StopLoss = STOPLOSS
        }

        public enum OrderType
        {
            /// <summary>
            /// New is 0 and the count reaches BracketOrder at 25 before the first alias.
            /// </summary>
            New,
            Modify,
            Cancel,
            SquareOff,
            AddPosition,
            TrailingSquareOff,
            Sell,
            SellFromDpsr,
            IgniteOrder,
            BKTSqrOff,
            ADVANCE, AddOrder, AddToBasket, AdminSquareOff, Advanced, Auto, BTBorMT, BULK_FUTURE,
            BUY, BUY_AT_MARKET, BUY_LIMIT, Basket, BestLimit, BracketForCommodity, BracketForEquity, BracketOrder,
            /// <summary>
            /// Buy = BUY resets the count to 18, so BuyOrder becomes 19, like BUY_AT_MARKET. CANCEL
            /// = Cancel then resets it to 2, so CANCELED is 3, like SquareOff, and CF is 4, like
            /// AddPosition. Each later alias resets the count to its target's value in the same
            /// way.
            /// </summary>
            Buy = BUY, BuyOrder, CANCEL = Cancel, CANCELED, CF, COMPLETE, CancelAll, CancelAllOrders,
            CancelOrder, CancelReplace, ClosePosition, CommoditySPOT, ConversionBuy, Convert, Cover, CoverForCommodity,
            CoverForEquity, CoverOrder, Delivery, ExchangeOption, Execute, ExitAll, FNOCLOSEOUTORDER, GOOD_TILL_TRIGERED,
            GTD, L, LEAN_FAST, LIMIT, Launch, Limit = LIMIT, LimitOnOpen, M,
            MARKET, MF, MF1, MFConversionSwitch, MFPhysicalRedemption, MFPurchase, MFRebalance, MFRedemption,
            MIT, MITCO, MMLOrder, MODIFIED, MODIFY = Modify, MODIFYPENDING, Market = MARKET, MarketOnClose,
            MarketOnOpen, ModifyOrder, ModifyRMSOrder, N, NEW = New, NORMAL, NewOrder, None,
            Normal = NORMAL, NormalOrder, OCO, OCOSUCCESSFULATICEBERG, OF, OPTIONLIMIT, ORDERDETAILS, Online,
            OrderBook, PlaceOrder, Position, QUICK_MODIFY, QUICK_NEW, QuickMarket, REGULAR, REJECTED,
            RMSOrder, Regular = REGULAR, RegularLmt, RegularLotExpiryClosingOrder, RegularLotOrder, RegularLotOvernightProOrder, RegularOrder, SAVE,
            SELL = Sell, SELL_AT_MARKET, SELL_LIMIT, SENT, SH_BUY, SL, SLFalse, SLL,
            SLM, SLTOM, SLTrue, SPAverageOrder, SQ_OFF, STOPLOSS, STOP_LOSS = STOPLOSS, SellOrder,
            ShortOrder, SingleOrderCancel, Sor, Spread, Standard, StandardOrder, StopLoss = STOPLOSS, StopLossExpiryClosingOrder,
            StopLossOrder, StopLossOvernightProOrder, StoplossBuy, StoplossSell, TRADED, TRADEINFO, TRIGGERPENDING, TRIGGERTRIGGERED,
            TSL, TTOrder, TrailingSL, UPDATE, Undefined
        }

        /// <summary>
        /// Normal is 0 and the default; values follow declaration order up to XA at 7.
        /// </summary>
        public enum Order_Type
        {
            Normal,
            TSL,
            BKT,
            None,
            Buy, BuyOrSell, Sell, XA
        }

        /// <summary>
        /// Declaration order is not value order: CMP is 1, Close 4, High 2 and Low 3.
        /// Enum.GetValues returns members sorted by value, so it yields CMP, High, Low, Close. No
        /// member has 0.
        /// </summary>
        public enum PriceCondition
        {
            [Description("Current Market Price")]CMP = 1,
            [Description("Close")]Close = 4,
            [Description("High")]High = 2,
            [Description("Low")]Low = 3
        }

        /// <summary>
        /// Rs is 1 and Perc is 2, so 0 has no name.
        /// </summary>
        public enum PricePattern
        {
            Rs = 1,
            Perc = 2
        }

        /// <summary>
        /// TradeTiger at 0 is the default; the implicit values run up to Standard at 10.
        /// </summary>
        public enum ProductType
        {
            TradeTiger,
            TradeTigerPro,
            TradeTigerStreamer,
            Complete, Ignite, KC, MCX, PointToPoint, Scalper, SingleClient, Standard
        }

        // To identify content in message queue
        public enum QueueType
        {
            /// <summary>
            /// Distributor is 0 and the count runs up to Small at 14.
            /// </summary>
            Distributor,
            MarketFeeds,
            Graph,
            Others,
            Thread,
            Reserved,
            Big, HistoryBar, MarketWatcher, Medium, MessageDispatchCARQueue, MessageDispatchQueue, MessageDispatchScripQueue, Queue,
            Small
        }

        public enum RecChannelTypes
        {
            /// <summary>
            /// The single member TT is 0, and its description text equals its name.
            /// </summary>
            [Description("TT")] TT
        } // Receiver Channels

        //Research receiver types
        public enum ReceiverTypes
        {
            /// <summary>
            /// The explicit System = 5 matches what implicit numbering gives after HNI at 4.
            /// Because All takes 0, these values are one higher than the ClientType codes noted in
            /// SelectedCustomer.
            /// </summary>
            [Description("All")] All = 0,
            [Description("Normal")] Normal,
            [Description("DNT")] DNT,
            [Description("PB")] PB,

            [Description("HNI")] HNI,
            [Description("System")] System = 5
        }

        /// <summary>
        /// Error = ERROR directly follows ERROR, so ErrorOccured takes 7 and no other names share a
        /// value; an alias placed right after its target leaves the count unbroken.
        /// </summary>
        public enum ReportStatus
        {
            None,
            IsRequested,
            IsCompleted,
            IsError,
            Completed, DONE, ERROR, Error = ERROR, ErrorOccured, Failed, NotSent, ON,
            Requested, SearchCompleted, Successful
        }

        /// <summary>
        /// NetPosition and TurnOver carry the same description text, so a lookup from that text
        /// back to a member cannot tell them apart. DEMAT = Demat resets the count to 1, so
        /// DERIVATIVES becomes 2, the value of TurnOver, and DP continues at 3.
        /// </summary>
        public enum ReportType
        {
            [Description("Net Position")]NetPosition,
            [Description("Demat / Receivable")]Demat,
            [Description("Net Position")]TurnOver,
            DEMAT = Demat, DERIVATIVES, DP, DematSummary, EMF, EQUITY
        }


        public enum RequestTranCode
        {
            /// <summary>
            /// Most members pin their number; implicit ones take the previous value plus one, e.g.
            /// LogOff is 2001 after LogOn 2000, and TickerSubscribe to ActionWatchUnSubscribe take
            /// 3015 to 3018 after MarketSummary 3014. ThreadAbort at 0 is the default value.
            /// </summary>
            ThreadAbort = 0,
            SetAlert = 3031,
            LogOn = 2000,
            LogOff,
            MarketSummaryResponse = 2030,
            ScripVersion = 2600,
            TickerDataReq = 2601,
            AdvMktSummarySubscribe = 3034,
            MarketStatus = 3001,
            Master = 3002,
            LeaveMaster = 3003,
            SingleFeedSubscribe = 3004,
            SingleFeedSubscribeIndex = 3050,
            SingleFeedUnSubscribe = 3005,
            SingleFeedUnSubscribeIndex = 3051,

            MultiMFFeedSubscribe = 2605,
            MultiFeedSubscribe = 3006,
            MultiFeedSubscribeIndex = 3052,
            MultiFeedUnSubscribe = 3007,
            MultiFeedUnSubscribeIndex = 3053,

            FOMaxTradeInfo = 3058,
            MarketDepthSubscribe = 3008,
            MarketDepthUnSubscribe = 3009,
            GraphHeader = 3010,
            Graph = 3064,
            DailyGraph = 3012,
            IntradayGraph,
            MissingTick = 3065,
            MarketSummary = 3014,
            TickerSubscribe,
            TickerUnSubscribe,
            ActionWatchSubscribe,
            ActionWatchUnSubscribe,
            ActionWatchData = 7500,
            TickQuerySubscribe = 3019,
            TickQueryUnSubscribe,
            TickQueryData = 6500,
            OIGraph = 3021,
            ResearchReqFunda = 5343,
            /// <summary>
            /// ResearchReqTec, ResearchNews and WorldIndices take 5344 to 5346, counted from
            /// ResearchReqFunda at 5343.
            /// </summary>
            ResearchReqTec,
            ResearchNews,
            WorldIndices,
            PingResponse = 5556,
            MarketDepth = 7210,
            MarketIndex = 7207,
            MarketFeed = 7208,
            MarketIndexCURR = 7213,
            LDServerInfo = 9998,

            LDConCntReq = 9999,
            //Exchange Messgaes
            ExchMessage = 6501,
            OI = 3025,
            IntradayOI = 3069,
            IntradayOIS = 3074,
            Volatility = 3022,
            PutCallRatio = 3024,
            DeliveryPercentage = 3023,
            MessageFromServer = 1905,
            ScannerRegRequest = 3027,
            IgniteScannerRequest = 3028,
            ScannerNormalReq = 3059,
            ScannerResEvaluate = 2002,
            Fundamental = 3000,

            ScannerResConditionAdded = 2004,
            HotListTranCode = 3030,

            SecondaryDisconnected = 5555,

            NewGraphRequest = 3035,
            NewGraphRequestIndex = 3066,
            MarketIndexCode = 3036,
            PCRUpdate = 3038,
            CorporateAction = 3040,
            CorporateActionNew = 3041,
            OHLCRequest = 3043,
            ScripMasterNew = 3039,

            BidOffer = 7211,
            IVTickData = 7212,
            OHLC = 7256,
            DPR = 7259,

            RelativeStrength = 3042,

            IV = 3044,
            IVSub = 3045,
            IVUnSub = 3046,
            /// <summary>
            /// HeckylNewsSubscribe at 3047101 opens the block of seven-digit codes that the last
            /// lines continue from 3047102 to 3047242.
            /// </summary>
            HeckylNewsSubscribe = 3047101,
            NewsNEventsRequest = 3047,
            HeckylNewsUnSubscribe = 3048,
            HeckylResponse = 5476,
            SplitOrderLimit = 3084,
            ATCMaster = 3049,
            DynamicOneClickFilter = 3032,

            MWScripAfterSorting = 3054,
            MWIndicesAfterSorting = 3055,
            DailyContractGraph = 3062,
            IntradayContGraph = 3063,
            /// <summary>
            /// LogException has 3023, the same value as DeliveryPercentage, so the two names
            /// compare equal and Enum.ToString on 3023 may return either.
            /// </summary>
            LogException = 3023,
            LogOnFeedSecondary = 5557,

            /// <summary>
            /// Each Byte member equals its plain counterpart plus 110000, e.g. SingleFeedSubscribe
            /// 3004 + 110000 = 113004 and MarketFeed 7208 + 110000 = 117208.
            /// </summary>
            SingleFeedSubscribeByte = 113004,
            SingleFeedUnSubscribeByte = 113005,
            MultiFeedSubscibeByte = 113006,
            MultiFeedUnSubscribeByte = 113007,
            MarketDepthSubscribeByte = 113008,
            MarketDepthUnSubscribeByte = 113009,

            MarketFeedByte = 117208,
            MarketDepthByte = 117210,
            BidOfferByte = 117211,

            //Send Multiple Scrips
            SendMultipleScripsSubscribe = 3070,
            SendMultipleScripsOHLC = 3071,
            SendMultipleScripDPR = 3072,
            SendMultipleScripPCR = 3073,
            //Holiday Master
            HolidayMaster = 3075,
            //Surveillance
            Surveillance = 3076,
            //Aggregated OI
            AggregateOI = 3077,
            //MCDEX Predefined Category
            MCDEXPredefined = 3078,
            SecurityBAN = 3079,

            /// <summary>
            /// The OISR and TrendingOI members are declared in falling order, 3083 down to 3080,
            /// but every value is explicit, so their order has no effect.
            /// </summary>
            OISR = 3083,
            TrendingOIData = 3082,
            TrendingOIUnSub = 3081,
            TrendingOISub = 3080,
            TrendingOISubResp = 7260,
            ADAPTERS_BTDISCONNECT = 3047102, ADAPTERS_GTDISCONNECT = 3047103, ALERTMESSAGERESPONSE = 3047104, AddRemoveAlert = 3047105, AdvanceMarketSummary = 3047106, Alert = 3047107, AlertMessage = 3047108, AnnualReport = 3047109,
            BL = 3047110, BL1 = 3047111, BULKSPANMARGINRESPONSE = 3047112, BestFive = 3047113, BestFiveMessage = 3047114, BestFiveSnap = 3047115, BigTradeQuote = 3047116, CC = 3047117,
            CancelAllLongTermMessageRequest = 3047118, CancelLongTermMessageRequest = 3047119, DEPTH_MULTIPLESNAPQUOTE = 3047120, DOCFRequest = 3047121, DOL = 3047122, DataLogRequest = 3047123, DataLogResponse = 3047124, EXCHSTATUS = 3047125,
            EXCHSTATUS_DisconnectxID = 3047126, EXCH_MESSAGERESPONSE = 3047127, EXPORTOMMONSPEEDLIST = 3047128, EXPORTTOEXCELFEEDINFO = 3047129, EquityBackUpDetails = 3047130, EquityBackUpDetailsTS = 3047131, EventsNews = 3047132, ExcelConvertedDataDownload = 3047133,
            ExchangeIndices = 3047134, ExchangeMessage = 3047135, ExposureCOM = 3047136, ExposureCVT = 3047137, FeedDepthData = 3047138, FeedDepthDataAsynchronous = 3047139, FeedInformationFunda = 3047140, FeedMarketSummaryIndex = 3047141,
            FeedMarketVolatility = 3047142, FeedPCRMarketWatch = 3047143, FeedPnFParameter = 3047144, FeedTickerForRealTrade = 3047145, FnaNews = 3047146, GETNEWS_BY_SEQ = 3047147, GET_GRAPH_DATA = 3047148, GET_MARKETDEPTH_DATA = 3047149,
            GET_QUOTE_ARGS = 3047150, GTTOrder = 3047151, GetGroupingFeed_3010 = 3047152, GetRelativeStrengthData = 3047153, HomeEquityPositionTS = 3047154, HomeEquityPositions = 3047155, IndexData = 3047156, LTP = 3047157,
            /// <summary>
            /// MARKETDEPTH = MarketDepth shares 7210 with MarketDepth; every member after it is
            /// pinned, so it moves nothing.
            /// </summary>
            LerSlpr = 3047158, LongTermOrderStatus = 3047159, LongtermMessage = 3047160, MARKETDEPTH = MarketDepth, MD = 3047161, MFOrderRequest = 3047162, MINIMUM_MULTIPLESNAPQUOTE = 3047163, MULTIPLESNAPQUOTE = 3047164,
            MarginPledgeScripDetail = 3047165, MarginPledgeScripDetailForMetroScripAvailable = 3047166, MarginPledgeScripDetailForMetroScripNotAvailable = 3047167, MarginResult = 3047168, MarketPrice = 3047169, ModifyLongTermMessageRequest = 3047170, ModifyLongTermRequest = 3047171, ModifyLongTermRequestTS = 3047172,
            /// <summary>
            /// None here is 3047175, not 0; the zero value of this type is ThreadAbort.
            /// </summary>
            ModifyRequestTranCode = 3047173, NEWSINFO_DATA = 3047174, None = 3047175, NonsuspendListCTCL = 3047176, NwsNEvents = 3047177, OATIGetMarketDepth = 3047178, OATIUnsubscribeMarketDepth = 3047179, O_1_DELIVERYQTY_RESPONSE = 3047180,
            O_1_STUDY_DELIVERYPERCENTAGE_DATA_RESPONSE = 3047181, O_1_STUDY_DOWNVOLUME_DATA_RESPONSE = 3047182, O_1_STUDY_FOREIGNINVESTORSSHAREHOLDING_DATA_RESPONSE = 3047183, O_1_STUDY_OISR_DATA_RESPONSE = 3047184, O_1_STUDY_TREND_DATA_RESPONSE = 3047185, O_1_STUDY_TURNOVER_DATA_RESPONSE = 3047186, O_1_STUDY_UPVOLUME_DATA_RESPONSE = 3047187, O_1_TOTALBUY_RESPONSE = 3047188,
            O_1_TOTALOI_RESPONSE = 3047189, O_1_TOTALSELL_RESPONSE = 3047190, O_1_TREND_RESPONSE = 3047191, O_1_TREND_RESPONSE1 = 3047192, O_1_TREND_RESPONSE2 = 3047193, O_1_TREND_RESPONSE4 = 3047194, O_1_TREND_RESPONSE5 = 3047195, O_1_TREND_SNAPSHOT_RESPONSE = 3047196,
            OhlcDownload_OrderProcessorHistorical = 3047197, OneCancxlsUploadRequestTranCode = 3047198, OrderPad = 3047199, OrderPadConfirmation = 3047200, OrderUpdate = 3047201, PEAKMARGINRESPONSE = 3047202, PlaceLongTermMessageRequest = 3047203, Price_Alert = 3047204,
            QueryRequest = 3047205, RMSPanRemarkWD = 3047206, RMSPanRemarkWSFC = 3047207, RMSfaPanChangeEntRequest = 3047208, RTExchangeMessage = 3047209, RTExchangeRateFeed = 3047210, RTFeed = 3047211, RTLoginResponse = 3047212,
            RTMarketMessage = 3047213, RTMessage = 3047214, ReqBegin = 3047215, ReqSubscribe = 3047216, ReqSubscribeBegin = 3047217, ReqSubscribeStop = 3047218, ResearchMarketPrice = 3047219, ResponseForTickerSubscriptionRequest = 3047220,
            ResponseToTickerSubscriptionRequestWithoutUserID = 3047221, SCANNERRESULTRESPONSE = 3047222, SECONDARYFEED = 3047223, SPANMARGINRESPONSE = 3047224, SUBSCRIBE_MARKET_DEPTH = 3047225, ScannerRequest = 3047226, ScripDetails = 3047227, ScripDetailsFeasy = 3047228,
            SheruResponse = 3047229, Subscribe = 3047230, SubscribeData = 3047231, SubscribeMarketDepthReq = 3047232, TERMINALNEWSID = 3047233, TR_CK = 3047234, Tick_Subscription = 3047235, Ticker = 3047236,
            TickerData = 3047237, TouchLine = 3047238, UNSUBSCRIBE_MARKET_DEPTH = 3047239, UnSubscribeMarketDepthReq = 3047240, WORLDINDEXRESPONSE = 3047241, CircuitQuantityBook = 3047242
        }

        /// <summary>
        /// Each member has the same number as the member of RequestTranCode with the matching role,
        /// e.g. MarketFeed 7208 and MarketDepth 7210. A cast between the two types keeps that
        /// number; the 11xxxx Byte codes have no member here.
        /// </summary>
        public enum RequestTranscodeForPartialByteResponse
        {
            SingleFeedSubscribe = 3004,
            SingleFeedUnSubscribe = 3005,
            MultiFeedSubscibe = 3006,
            MultiFeedUnSubscribe = 3007,
            MarketDepthSubscribe = 3008,
            MarketDepthUnSubscribe = 3009,
            MarketFeed = 7208,
            MarketDepth = 7210,
            BidOffer = 7211
        }

        //Research Fields
        public enum ResCmdFields
        {
            /// <summary>
            /// Sender is pinned to 1 and the rest count up to CloseCallType at 24, so 0 has no
            /// name.
            /// </summary>
            Sender = 1,
            Exchange,
            InstType,
            ScripCode,
            ScripName,
            OrdType,
            BuyRange,
            BuyPrice,
            SellRange,
            SellPrice,
            CMP,
            Target1,
            Target2,
            StopLoss,
            RecomBy,
            RecChannel,
            RecType,
            CallValidity,
            TimeFrame,
            Msg,
            CreatedDate,
            UpdatedDate,
            Status,
            CloseCallType
        }

        /// <summary>
        /// CallStatus at 1 through SrcName at 12, with 0 unnamed.
        /// </summary>
        public enum ResPerformanceResponseFields
        {
            CallStatus = 1,
            Exc,
            Inst,
            PName,
            Reco,
            ScpName,
            IniDate,
            CMP,
            UpDate,
            ExitPrice,
            Qty,
            SrcName
        }

        //Response Structure after the Evaluation
        public enum ResResponseFields
        {
            /// <summary>
            /// Counts from MasterResearchID at 1 to IsUpdated at 42.
            /// </summary>
            MasterResearchID = 1,
            ResearchUniqueID,
            ProductType,
            Source,
            CallName,
            Instrument,
            Exchange,
            Recommendation,
            ScripCode,
            ScripName,
            CMP,
            BuySellRate1,
            BuySellRate2,
            Quantity,
            Target1,
            Target2,
            StopLoss1,
            StopLoss2,
            Resistance1,
            Resistance2,
            Support1,
            Support2,
            Corpus,
            Weights,
            Value,
            TimeFrame,
            Status,
            CloseCallType,
            Message,
            Sector,
            Rating,
            CreatedDateTime,
            UpdatedDateTime,
            RecommendedBy,
            UpdatedBy,
            ReceiverType,
            ReceiverChannel,
            ExitPrice,
            BPPQty,
            TSLFlag,
            BPPPrice,
            IsUpdated
        }

        /// <summary>
        /// New is pinned to 0 and is the default; Update is 1 and Close is 2.
        /// </summary>
        public enum ResearchCallOpMode
        {
            New = 0,
            Update,
            Close
        }

        /// <summary>
        /// NONE at 0 is the default, followed by OPEN at 1 and CLOSE at 2.
        /// </summary>
        public enum ResearchCallStatus
        {
            NONE = 0,
            OPEN,
            CLOSE
        }

        /// <summary>
        /// The explicit ALL = 12 continues from ResearchPremiumTechnicalView at 11, so the two runs
        /// join without a gap or repeat. Intraday and NEW here are 15 and 16.
        /// </summary>
        public enum ResearchType
        {
            None = 0,
            StockIdeaAllCalls,
            StockIdeaBookedCalls,
            StockIdeaUpdates,
            ResearchAlphaDelivery,
            ResearchDerivativeCalls,
            ResearchMomentum,
            ResearchSmartChart,
            ResearchMID,
            ResearchCTFT,
            ResearchIntraday,
            ResearchPremiumTechnicalView,
            ALL = 12, BOOKED = 13, CALLWATCH = 14, Intraday = 15, NEW = 16, RecomendationHistory = 17, Reports = 18, ResearchPriceUpdate = 19,
            ResearchStockIdeas = 20, RsrcTerminalResearch = 21, StockIdea = 22, StockIdeas = 23, StrategyScanner = 24, TechnicalReports = 25, WebTerminal = 26
        }

        /// <summary>
        /// None at 0 is the default; BUY1 to SELL2 continue at 5 to 8 after Sell at 4.
        /// </summary>
        public enum RohitBuySellSignals
        {
            None,
            NewBuy,
            Buy,
            NewSell,
            Sell,
            BUY1, BUY2, SELL1, SELL2
        }

        public enum RptLmtStatememtFrom
        {
            /// <summary>
            /// CASH is 0 and the default, CURR 1 and COMM 2; Archive to RealtimeBSE continue at 3
            /// to 8.
            /// </summary>
            CASH, //Remember CASH is case sensitive
            CURR,
            COMM,
            Archive, ExchillaBuy, ExchillaSell, FO, Realtime, RealtimeBSE
        }

        public enum ScanUserType
        {
            /// <summary>
            /// Every value is explicit, from 1 to 11, so no member has 0.
            /// </summary>
            Normal = 1,
            Admin = 2,
            APP = 3, Default = 4, Enhanced = 5, IGNITE_MENTEE = 6, IGNITE_MENTOR = 7, Mentor = 8, RMS = 9, RohitScanner = 10,
            User = 11
        }
        //Scanner Responses STarts Here

        public enum ScannerCodes
        {
            /// <summary>
            /// Register 1, Delete 2, ScanList 3; 0 has no name.
            /// </summary>
            Register = 1,
            Delete,
            ScanList
        }

        /// <summary>
        /// transcode and RequestID take 2 and 3. updateTime is pinned to 6 and scanType to 8, and
        /// status and scanID follow at 9 and 10. Positions 0, 1, 4, 5 and 7 have no member.
        /// </summary>
        public enum ScannerDeleteStruct
        {
            transcode = 2,
            RequestID,
            updateTime = 6,
            scanType = 8,
            status,
            scanID
        }

        /// <summary>
        /// updateTime is declared last but pinned to 6, so it does not continue the count; data
        /// stays at 13 after IsLastPacket at 12.
        /// </summary>
        public enum ScannerListStruct
        {
            transcode = 2,
            RequestID,
            scanType = 8,
            Status,
            TotalRecs,
            NoOfRecs,
            IsLastPacket,
            data,
            updateTime = 6
        }

        /// <summary>
        /// Opens with the same 2, 3 and 8 as the delete layout but has no updateTime. message takes
        /// 10, so scanID is 11 here against 10 in ScannerDeleteStruct.
        /// </summary>
        public enum ScannerRegisterStruct
        {
            transcode = 2,
            RequestID,
            scanType = 8,
            status,
            message,
            scanID
        }

        /// <summary>
        /// Status is pinned to 8 after updateTime at 6, leaving 7 unnamed; scanID is 12 here and
        /// dataItems 13.
        /// </summary>
        public enum ScannerRunStruct
        {
            transcode = 2,
            RequestID,
            updateTime = 6,
            Status = 8,
            totalRecords,
            currentRecords,
            isLastPacket,
            scanID,
            dataItems
        }

        /// <summary>
        /// Values rise in groups by kind of match: exact matches 0 to 3, starts-with 4 to 7, the
        /// acronym match 8, contains 9 and 10, then the first-three and first-one character
        /// patterns 11 to 14.
        /// </summary>
        public enum ScripDispOrder
        {
            ExactMatch_ScripCode = 0,
            ExactMatch_ScripName,
            ExactMatch_CompanyName,
            ExactMatch_Alias,
            StartsWith_ScripCode,
            StartsWith_ScripName,
            StartsWith_CompanyName,
            StartsWith_Alias,
            Acronym_CompanyName,
            Contains_ScripName,
            Contains_CompanyName,
            First3CharThenany_ScripName,
            First3CharThenany_CompanyName,
            First1CharThenany_ScripName,
            First1CharThenany_CompanyName
        }
        /// <summary>
        /// Each alias here directly follows its target, such as COMPLETED after Completed and
        /// InProgress after INPROGRESS, so the count continues unbroken: DOWNLOAD_FALIURE is 3 and
        /// LocalMasterCompleted 8.
        /// </summary>
        public enum ScripMasterStatus
        {
            NotRequested,
            InProcess,
            Completed,
            COMPLETED = Completed, DOWNLOAD_FALIURE, Downloaded, Downloading, DownloadingMaster, INPROGRESS, InProgress = INPROGRESS, LocalMasterCompleted,
            NotLatest, NotSelected, Processing, Ready, Success, ToDownload, RetryProcessing
        }

        /// <summary>
        /// COMMODITY = Commodity is 2, but the next member, Cash = CASH, is pinned to 3, so FNO
        /// continues at 4. Only the two alias pairs share values.
        /// </summary>
        public enum Segement
        {
            Equity,
            Derivative,
            Commodity,
            CASH, COMMODITY = Commodity, Cash = CASH, FNO, FUTURE, MCX
        }

        /// <summary>
        /// Every value is explicit. CASH and CURRENCY alias Cash (0) and Currency (2), and None is
        /// 18, not 0, so the default of this type is Cash.
        /// </summary>
        public enum SegmentType
        {
            Cash = 0, // seg_nature
            Derivatives = 1,
            Currency = 2,
            Commodity = 3,
            BSEFO = 4, CASH = Cash, CURR = 5, CURRENCY = Currency, Equity = 6, FNO = 7, FO = 8, FUTIDX = 9,
            FUTSTK = 10, MCX = 11, NC = 12, NCCOM = 13, NCCUR = 14, NCEMF = 15, NSECM = 16, NSEFO = 17,
            None = 18
        }

        public enum SelectedCustomer
        {
            /// <summary>
            /// Starts at RegNo 9 and counts up to FATCA at 49; the five DPClientID members take 14
            /// to 18.
            /// </summary>
            RegNo = 9,
            CustomerID,
            ClientType, //0 = Normal, 1 = DNT, 2 = PB
            BranchID,
            DPId,
            DPClientID1,
            DPClientID2,
            DPClientID3,
            DPClientID4,
            DPClientID5,
            NSEAHRMSCode,
            FirstName,
            MiddleName,
            SecondName,
            loginID,
            s2kID,
            addr1,
            addr2,
            city,
            emailID,
            productID,
            DOB,
            ErrorStatus,
            ErrorMsg,
            MBL,
            Panno,
            EqGroupId,
            AadharFlag,
            EMFStatus,
            NRIflag,
            IOP_POA_Status,
            EDIS_POA,
            KYC_INDICATOR,
            KYC_LINK,
            KYC_STATUS,
            KYC_RECT_DUE_DATE,
            KYC_RECT_GRACE_DATE,
            KYC_UNIQUE_ID,
            AADHAR_PAN_LINKED, 
            INCOMEEXP	,
            FATCA

        }

        #endregion Enums
    }
}
