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
        /// Field positions in a corporate action response. Slots 8 to 12 repeat the paging header
        /// shared by the other Heckyl responses, and IsLastPacket ends the sequence.
        /// </summary>
        public enum HeckylCorporateActionStruct
        {
            ConditionCode = 8,
            Version = 9,
            TotalRecords = 10,
            CurrentRecords = 11,
            IsLastPacket = 12,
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
        /// Field positions in a Heckyl data response. Slots 8 to 14 match the Heckyl news layout,
        /// but from 15 on the order differs, so the two enums cannot be swapped.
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
        /// Field positions in an earnings response. Each figure is a current value followed by its
        /// quarter-on-quarter and year-on-year values and their percent changes. Year sits last, at
        /// 28.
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
        /// Event responses carry no exchange or token, so the event fields start right after
        /// IsLastPacket, at 13.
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
        /// Which Heckyl content a market watch row shows. The mixed values 4 to 7 are named cases,
        /// not bit flags. For example, NewsCorp is 5, not News | CorpAct, which would be 1 | 3 = 3.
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
            EventsCorp = 7
        }

        /// <summary>
        /// In news responses, Link comes at 15 and Sentiment at 18. In HeckylDataStruct,
        /// IsRatingAgency takes slot 15 and every later field shifts, so a reader must pick the
        /// enum that matches the response.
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
            SBTPlusTsl
        }

        /// <summary>
        /// Field positions in an Ignite performance row, starting at 0 with no header offset,
        /// unlike the tick structs.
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
        /// Only slots 9 to 13 are named. Positions below 9 are not read through this enum.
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
        /// The Description text is the label shown for each time frame. The ordinal (0 to 9) is the
        /// stored value, so adding a member in the middle shifts every later one.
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

            [Description("Monthly")] Monthly
        }

        public enum IgniteStyle
        {
            Intraday,
            ControlEnvironment,
            Swing,
            None
        }

        /// <summary>
        /// Numbering starts at 1, so EQ = 1, FO = 2 and so on up to MM = 5. The value 0 has no
        /// name.
        /// </summary>
        public enum InstrumentType
        {
            EQ = 1,
            FO,
            CM,
            CC,
            MM
        }

        public enum KYCDormantRevoke
        {
            NA,
            ACCOUNTOPENED,
            LOCKED,
            SUSPENDED
        }

        public enum KYCDormantStatus
        {
            NA,
            DORMANT,
            DORMANTLOCKED,
            DORMANTSUSPENDED
        }

        /// <summary>
        /// The Description strings "48" to "51" are taken as they stand. Code that maps text to a
        /// member through Description must match those exact strings.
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

            [Description("51")] FiftyOne
        }

        public enum KYCRefreshStatus
        {
            NA,
            ACCOUNTOPENED,
            LOCKED
        }

        public enum KYCTriggerEventStatus
        {
            NA,

            [Description("NOTIFY TRIGGER EVENT")] NOTIFYTRIGGEREVENT,

            [Description("TRIGGEREVENTCOMPLETE")] TRIGGEREVENTCOMPLETE
        }

        public enum LinkName
        {
            WBKT,
            WTSL,
            MyGTD,
            BKT,
            BKTTSL,
            DPToPledge
        }

        /// <summary>
        /// Stored as a byte, so at most 256 actions. Values are ordinals, so reordering changes
        /// what each number means.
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
        /// Count is last, so its ordinal equals the number of index fields before it (14). Keep it
        /// last when adding fields.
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
        /// Field positions for a currency index row, which uses its own layout rather than
        /// MarketIndices.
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

        public enum MFCategory
        {
            None,
            NFO,
            FMP,
            TaxSavingSchem,
            Sector
        }

        // Order type
        public enum MFOrderTradeType
        {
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
            CN
        }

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
            Cancel
        }

        /// <summary>
        /// Mutual fund tick fields start at 8 and then run by ordinal. SchemeCode is 8, MFName is
        /// 10 and Dummy is 11. Inserting a member moves every field after it.
        /// </summary>
        public enum MFTickStruct
        {
            SchemeCode = 8,
            MFCode,
            MFName,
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
            TopTraded,
            BestTraded,
            WorstTraded
        }

        // To identify content in Market watch action
        public enum MarketWatchAction
        {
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
            CompanyInfo
        }

        /// <summary>
        /// Numbered explicitly from 0. These match the MessageBoxIconName values used when showing
        /// a message box.
        /// </summary>
        public enum MessageBoxIconName
        {
            Information = 0, // Icon symbol type
            Error = 1,
            Warning = 2,
            Question = 3
        }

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
            uniqueId = 9,
            ResponseStatus = 11,
            Graphkey = 12,
            updatedTime = 14
        }

        public enum MsgBoxButton
        {
            OK, // Button type
            OKCancel,
            YesNo,
            YesNoCancel,
            RetryCancel,
            AbortRetryIngore
        }

        public enum MsgBoxIcon
        {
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
        /// Tick fields for the NC book. They start at 8 and run by ordinal, so PerChange is 37.
        /// They share the first 18 slots with NFTickStruct and then diverge at 26.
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
        /// Tick fields for the NF book. From slot 26 on, open interest and cost-of-carry fields
        /// replace the yearly high/low and circuit fields of NCTickStruct, so the layouts differ
        /// from 26 onward.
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
            ATCNormal
        }

        /// <summary>
        /// Codes are not in sequence. MACROEVENTS follows NEWS and so is 2, and IPONEW follows CA
        /// and so is 9. IPOUP (14) is declared after IPOOPEN (16), but its value is fixed, so
        /// declaration order does not matter.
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
            EARNINGSQUARTER = 19
        }

        /// <summary>
        /// Starts at 1, so FE = 6.
        /// </summary>
        public enum NewsTypes
        {
            FN = 1,
            ER,
            CE,
            Nw,
            I,
            FE
        }

        /// <summary>
        /// Transcode takes slot 8, so the previous day OHLC values begin at slot 9.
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
        /// Raised on an inactivity lock. The bool result goes back to the caller.
        /// </summary>
        public delegate bool OnInactiveLockHandler();

        public delegate void OnNCDEXGTDDatesChangedHandler();

        /// <summary>
        /// Order acknowledgement fields, with explicit positions 8 to 14.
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
        /// Order confirmation fields. They start at 9 and then run by ordinal, so the values after
        /// ErrorMessage continue the count rather than restarting.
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

            OrderTrailingPrice,
            OrderTargetPrice,
            UpperPrice,
            ChildSLPrice,
            LowerPrice
        }
        /// <summary>
        /// The values are explicit but not all distinct in meaning. Cancel (2) and Cancelled (3)
        /// are separate, as are Afterhour (9) and AfterHour (10), so parsing by name is
        /// case-sensitive. The unnumbered members take 1 and 6 from their neighbours.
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
        /// Starts at 10, so Ncdex = 14.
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
            Market
        }

        /// <summary>
        /// The underlying type is uint, so a cast from a negative int does not land on a member.
        /// </summary>
        public enum OrderRefType : uint
        {
            Normal,
            OneLeg,
            TwoLeg
        }

        public enum OrderSettingsType
        {
            Spot = 1,
            Future,
            Call,
            Put
        }

        /// <summary>
        /// Starts at 1, unlike OrderCurrentType, so the same status has different numbers in the
        /// two enums.
        /// </summary>
        public enum OrderStatus
        {
            Pending = 1,
            PartlyExecuted,
            FullyExecuted,
            Triggered,
            Cancelled,
            InProcess
        }

        public enum OrderTradeType
        {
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
            SMP
        }

        public enum OrderType
        {
            New,
            Modify,
            Cancel,
            SquareOff,
            AddPosition,
            TrailingSquareOff,
            Sell,
            SellFromDpsr,
            IgniteOrder,
            BKTSqrOff
        }

        public enum Order_Type
        {
            Normal,
            TSL,
            BKT,
            None
        }

        /// <summary>
        /// The explicit values do not follow declaration order. Close is 4 and High is 2, so code
        /// must use the values, not the positions in the list.
        /// </summary>
        public enum PriceCondition
        {
            [Description("Current Market Price")]CMP = 1,
            [Description("Close")]Close = 4,
            [Description("High")]High = 2,
            [Description("Low")]Low = 3
        }

        public enum PricePattern
        {
            Rs = 1,
            Perc = 2
        }

        public enum ProductType
        {
            TradeTiger,
            TradeTigerPro,
            TradeTigerStreamer
        }

        // To identify content in message queue
        public enum QueueType
        {
            Distributor,
            MarketFeeds,
            Graph,
            Others,
            Thread,
            Reserved
        }

        public enum RecChannelTypes
        {
            TT
        } // Receiver Channels

        //Research receiver types
        public enum ReceiverTypes
        {
            All = 0,
            Normal,
            DNT,
            PB,

            HNI
        }

        public enum ReportStatus
        {
            None,
            IsRequested,
            IsCompleted,
            IsError
        }

        public enum ReportType
        {
            /// <summary>
            /// TurnOver carries the same Description as NetPosition, so mapping text back to a
            /// member through Description cannot tell these two apart.
            /// </summary>
            [Description("Net Position")]NetPosition,
            [Description("Demat / Receivable")]Demat,
            [Description("Net Position")]TurnOver
        }


        /// <summary>
        /// Message type codes sent to or received from the server. Unnumbered members take the
        /// previous value plus one. LogOff is 2001, IntradayGraph is 3013 and TickerSubscribe to
        /// ActionWatchUnSubscribe are 3015 to 3018. TickQueryUnSubscribe is 3020, and
        /// ResearchReqTec to WorldIndices are 5344 to 5346. Some values repeat: DeliveryPercentage
        /// and LogException are both 3023. An enum with duplicate values returns only one name from
        /// ToString or a switch on the value, so the two cannot be told apart at runtime.
        /// </summary>
        public enum RequestTranCode
        {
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
            LogException = 3023,
            LogOnFeedSecondary = 5557,

            /// <summary>
            /// The byte variants add 110000 to the text code they stand for. For example, 3004
            /// becomes 113004, and MarketFeed 7208 becomes MarketFeedByte 117208.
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

            OISR = 3083,
            TrendingOIData = 3082,
            TrendingOIUnSub = 3081,
            TrendingOISub = 3080,
            TrendingOISubResp = 7260
        }

        /// <summary>
        /// Codes whose responses may arrive in partial byte form. The values must match the same
        /// names in RequestTranCode.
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

        public enum ResearchCallOpMode
        {
            New = 0,
            Update,
            Close
        }

        public enum ResearchCallStatus
        {
            NONE = 0,
            OPEN,
            CLOSE
        }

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
            ResearchPremiumTechnicalView
        }

        public enum RohitBuySellSignals
        {
            None,
            NewBuy,
            Buy,
            NewSell,
            Sell
        }

        public enum RptLmtStatememtFrom
        {
            /// <summary>
            /// Member names are used as text, so their case must stay as is.
            /// </summary>
            CASH, //Remember CASH is case sensitive
            CURR,
            COMM
        }

        public enum ScanUserType
        {
            Normal = 1,
            Admin = 2
        }
        //Scanner Responses STarts Here

        public enum ScannerCodes
        {
            Register = 1,
            Delete,
            ScanList
        }

        /// <summary>
        /// Scanner response positions. transcode and RequestID are 2 and 3, updateTime is 6, and
        /// the body starts at 8. Slots 4, 5 and 7 are not named.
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
        /// updateTime is declared last but is fixed at 6. The body fields run from 8 to data at 13.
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

        public enum ScannerRegisterStruct
        {
            transcode = 2,
            RequestID,
            scanType = 8,
            status,
            message,
            scanID
        }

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
        /// Search match kinds, ordered from strongest to weakest. The ordinal can serve as a sort
        /// rank, so keep the order.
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
        public enum ScripMasterStatus
        {
            NotRequested,
            InProcess,
            Completed
        }

        public enum Segement
        {
            Equity,
            Derivative,
            Commodity
        }

        public enum SegmentType
        {
            Cash = 0, // seg_nature
            Derivatives = 1,
            Currency = 2,
            Commodity = 3
        }

        /// <summary>
        /// Customer fields start at 9. ClientType holds 0 for Normal, 1 for DNT and 2 for PB, which
        /// lines up with ReceiverTypes values 1 to 3 offset by one. FATCA is 49.
        /// </summary>
        public enum SelectedCustomer
        {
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
