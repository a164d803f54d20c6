using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// Rebuilds Constants.lstDpIDNormal from the five saved depository ID settings. It is
        /// marked serializable and refills shared state in place, so callers reading the list see
        /// it cleared and then refilled, not swapped.
        /// </summary>
        [Serializable]
        internal sealed class NormalDpListLoader
        {
            /// <summary>
            /// Keeps the settings order DpId1 to DpId5 and adds each distinct usable value once.
            /// Empty and null entries are left out, so the list can end up with anywhere from zero
            /// to five items.
            /// </summary>
            internal void Load()
            {
                try
                {
                    // The list is cleared first so that running the loader again replaces the
                    // earlier contents instead of adding to them.
                    Constants.lstDpIDNormal.Clear();
                    string[] savedDpIds =
                    {
                        UserSettings.DpId1,
                        UserSettings.DpId2,
                        UserSettings.DpId3,
                        UserSettings.DpId4,
                        UserSettings.DpId5
                    };
                    // The duplicate check runs before the filter, so when two settings hold the
                    // same ID only the first one is kept.
                    foreach (string dpId in savedDpIds)
                    {
                        if (Constants.lstDpIDNormal.Contains(dpId))
                        {
                            continue;
                        }
                        // Only values that pass both tests are added. A value equal to the marker
                        // string is treated the same as an empty slot.
                        if (dpId.ToString() != "UNREADABLE" && !string.IsNullOrEmpty(dpId))
                        {
                            Constants.lstDpIDNormal.Add(dpId);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure is logged and swallowed. Entries added before the failure stay
                    // in the list, so it can be left partly filled.
                    ErrorLogger.Log(GeneralEvents.Reference, null, e.ToString());
                }
            }
        }
        /// <summary>
        /// Copies the adminUsers list supplied by the caller into the shared Constants.lstPB. The
        /// caller must set adminUsers before calling Load.
        /// </summary>
        private sealed class AdminNamesLoader
        {
            public List<AdminUserInfo> adminUsers;
            public AdminNamesLoader()
            {
            }
            internal void Load()
            {
                try
                {
                    Constants.lstPB.Clear();
                    // After Clear, lstPB holds exactly what adminUsers held, in the same order. If
                    // AddRange fails, the error is logged and lstPB is left empty.
                    Constants.lstPB.AddRange(this.adminUsers);
                }
                catch (Exception e)
                {
                    ErrorLogger.Log(GeneralEvents.Reference, null, e.ToString());
                }
            }
        }
        /// <summary>
        /// Field positions in an advance/decline message. Exchange to Same are 0 to 4 and IndexCode
        /// jumps to 9, so positions 5 to 8 have no name.
        /// </summary>
        public enum ADXStruct
        {
            Exchange,
            TurnOver,
            Advance,
            Decline,
            Same,
            IndexCode = 9
        }
        /// <summary>
        /// The values are implicit ordinals starting at 0, so inserting or reordering a member
        /// renumbers every member after it. Add new actions only at the end. default(ActionName) is
        /// Login_LogOff rather than None, because None is not the first member.
        /// </summary>
        public enum ActionName
        {
            Login_LogOff,
            Buy,
            Sell,
            Buy_Margin,
            Sell_Margin,
            ShortSell,
            Graph,
            Market_Depth,
            Save_ScripList,
            Load_ScripList,
            Delete_Row,
            Maximize_Graph,
            FNO_Trade_Report,
            Cash_Obligation,
            Share_Obligation,
            Transaction_Report,
            Commodity_Order_Report,
            Commodity_Trade_Report,
            Commodity_TurnOver_Report,
            Commodity_Limit_Statement,
            Commodity_Utilize_Margin,
            Add_Scrip_Window,
            Admin_FullyExecuted_Order_Report,
            Admin_Position_Report,
            AreaChart,
            Blank_MarketWatch,
            Cash_Order_Report,
            Cash_Intraday_Limit,
            Cash_Unsettled_Position,
            FNO_Order_Report,
            FNO_TurnOver_Report,
            FNO_Utilize_Margin,
            FNO_Exercise_Assign,
            Cash_TurnOver,
            FNO_Position_Analysis,
            Cash_DPSR_Report,
            Cash_Limit_Statement,
            Cash_Net_Position,
            AdminReport,
            Client_Selection,
            Open_Graph_n_Market_Depth,
            LoadOptionChain,
            ForwardGraph,
            BackwardGraph,
            Blank_AdvanceWatchList,
            NewWatchList,
            SaveAnalysisTechnique,
            LoadAnalysisTechnique,
            SaveWatchList,
            LoadWatchList,
            AddScripList,
            FormatPage,
            FormatAnalysisTechnique,
            FormatIndicatorColumn,
            FormatIndicatorCell,
            FormatStock,
            FormatStudy,
            BuildWatchList,
            None,
            Messenger,
            HotList,
            HotList_Add,
            HotList_Remove,
            HotList_CommonResult,
            Open_Scanner,
            Create_New_Scan,
            Format_Scan,
            Launch_Scan,
            Delete_Scan,
            Rename_Scan,
            Schedule_Scan,
            Copy_Scan,
            Paste_Scan,
            Export_To_Excel,
            Export_To_MarketWatch,
            Export_To_AdvanceWatchList,
            Export_Scan,
            Import_Scan,
            Compare_Scan,
            Combine_Scan,
            ResearchWatch,
            ResearchCall,
            ResearchSummary,
            ApplicationExit,
            Copy_Row,
            Paste_Row,
            Action_Watch,
            Terminal_Lock,
            Market_Summary,
            Tick_Query,
            Price_Alert,
            Span_Calculator,
            Add_Study,
            Adjust_Corp_Action,
            Adjust_With_market_Hours,
            Bar_Chart,
            Candle_Stick,
            Candle_Stick_Study,
            Candle_Stick_Pattern,
            Candle_Stick_Check_Interval,
            Change_Scrip,
            Close_Graph_View,
            Daily_Chart,
            Data_Listing,
            Data_Window,
            Delete_Object,
            Edit_Graph_View,
            Exit_Graph,
            Fiveday_Chart,
            Free_Line,
            Graph_Interval_View,
            Half_Yearly_Chart,
            Hide_Unhide_Study,
            Horizontal_Line,
            Horizontal_Lines,
            Intra_Day,
            Intra_Day_Interval,
            Japanese_Candle_Stick,
            Line_Graph,
            Load_Chart,
            Load_Graph_Template,
            Log_Scale,
            Minimize_Maximize,
            Modify_Study,
            Monthly_chart,
            MoveChart_Home,
            MoveChart_End,
            Move_Left,
            Move_Right,
            Nifty,
            Popup,
            Quaterly_chart,
            Refresh_Graph,
            Remove_All_Tools,
            Remove_Study,
            Retracement_Line,
            Save_Chart,
            Save_Chart_To_Image,
            Save_Data_To_File,
            Save_Graph_Template,
            Scrip_Summary,
            Sensex,
            Symbols,
            Text,
            Trend_Line,
            Three_Day_Chart,
            Tick_Listing,
            ToggleTrackerBall,
            Vertical_Line,
            Volume,
            VolumePlus,
            Weekly_Chart,
            Yearly_Chart,
            Zoom_Box,
            Zoom_In,
            Zoom_Out,
            Zoom_Reset,
            Option_Chain,
            Currency_Order_Report,
            Currency_Trade_Report,
            Currency_TurnOver_Report,
            Currency_Limit_Statement,
            Currency_Utilize_Margin,
            Parallel_Line,
            Reset_Scaling,
            IgniteBuy,
            IgniteSell,
            Addto_Price_Alert,
            Reset_AreaAdjustment,
            DemandZone,
            SupplyZone,
            BracketBuy,
            BracketSell,
            Hide_Unhide_Tools,
            Display_ToolBar,
            FibonacciExtenssion,
            Hide_UnHide_Studies,
            CopyToMyAnalysis,
            BracketTrailingBuy,
            BracketTrailingSell,
            Cash_Pending_Report,
            Cash_FullyExecuted_Report,
            Pitch_Fork,
            HeikinAshi,
            Renko,
            ChartBook,
            ChartBook_Menu,
            ChartBook_Settings,
            Current_ChartBook,
            Print_Screen,
            CoverBuy,
            CoverSell,
            AddBlankRow,
            Select_Deselect,
            Delete_ChartTool,
            Pencil,
            SmartSearch,
            EMFBuy,
            EMFSell,
            BBTPlus,
            SBTPlus,
            BBTPlusTsl,
            SBTPlusTsl,
            FibFan,
            FibArc,
            MeasureTool,
            FibTime,
            Enhanced_CandleStick,
            RectangleBox
        }
        public enum ActionType
        {
            MarketDepth,
            Chart,
            HeatMap,
            ChartBook
        }
        /// <summary>
        /// Positions 8 to 10 in an action-watch message: MessageCode 8, Price 9, HLIndicator 10.
        /// </summary>
        public enum ActionWatch
        {
            MessageCode = 8,
            Price,
            HLIndicator
        }
        /// <summary>
        /// The zone conditions are spread over three enums with values that do not overlap: 5 and 6
        /// here, 7 in Alert2ZoneCondition, and 8 and 9 in Alert3ZoneCondition. Keep new values
        /// clear of these so they stay distinct.
        /// </summary>
        public enum Alert1ZoneCondition
        {
            [Description("Price Touch Proximal Line")]
            Price_Touch_Proximal_Line = 5,
            [Description("Alert Before Price Touch Proximal Line")]
            AlertBeforePriceTouchProximalLine
        }
        /// <summary>
        /// Starts at 1, so SetAlert is 1 and DeleteAll is 14. The value 0 has no name.
        /// </summary>
        public enum Alert2Trade
        {
            SetAlert = 1,
            Modified,
            DeleteAlert,
            Group,
            OpenAlertList,
            ViewConfirmation,
            TriggerAlert,
            ToolAlerts,
            AlertToGraph,
            DeleteInterval,
            DeleteInfo,
            ModifyInfo,
            TriggerInfo,
            DeleteAll
        }
        public enum Alert2ZoneCondition
        {
            [Description("Candle Form  Inside Zone")]
            CandleCloseInsideZone = 7
        }
        public enum Alert3ZoneCondition
        {
            [Description("Price Leaving The Zone")]
            PriceLeavingTheZone = 8,
            [Description("Price Close Below The Zone")]
            PriceCloseBelowTheZone
        }
        /// <summary>
        /// The values are explicit and not in ascending order. NoofRec follows TotalRec, so it is
        /// 10, and AlertList is 11.
        /// </summary>
        public enum AlertCommon
        {
            transcode = 2,
            RequestID = 3,
            ReceivedFullData = 1,
            AlertType = 8,
            TotalRec = 9,
            NoofRec,
            AlertList = 11
        }
        public enum AlertGroupResponse
        {
            ResponseStatus = 9
        }
        public enum AlertLineType
        {
            N,
            P,
            D,
            E,
            S,
            T
        }
        /// <summary>
        /// The positions have gaps. UniqueId to ToolCondition are 0 to 4, GroupName is 9,
        /// IsTriggered is 11, InitiatedDate 12, TriggerValue 13, TriggerDate 14, updatedTime 17 and
        /// validityDate 18.
        /// </summary>
        public enum AlertListResponse
        {
            UniqueId,
            GraphKey,
            ToolKey,
            PriceCondition,
            ToolCondition,
            GroupName = 9,
            IsTriggered = 11,
            InitiatedDate,
            TriggerValue,
            TriggerDate,
            updatedTime = 17,
            validityDate
        }
        public enum AlertStatus
        {
            New,
            Save
        }
        public enum AlphaScreenModules
        {
            StockScanner,
            HideRibbonMenu,
            Topbar
        }
        public enum AppIDs
        {
            None,
            All,
            Cash_FO,
            COMM,
            FT,
            TradeTigerPro
        }
        public enum AverageType
        {
            Simple,
            Exponential,
            Triangular,
            Variable,
            Weighted,
            ExponentialR
        }
        /// <summary>
        /// These four uint enums all start at 1, so a zero value, which is also default(T), matches
        /// no member.
        /// </summary>
        public enum BB_1LOrdPref : uint
        {
            Price = 1u,
            IVol,
            Delta,
            Vega
        }
        public enum BB_1LOrdType : uint
        {
            AnyOrder = 1u,
            AltOrder,
            MaxHitSqOfOrder
        }
        public enum BB_2LOrdPref : uint
        {
            PriceDiff = 1u,
            PriceRatio,
            IVolDiff,
            VegaDiff
        }
        public enum BB_2LOrdType : uint
        {
            HitModel = 1u,
            TwoLModel,
            OneOneModel
        }
        /// <summary>
        /// Field positions in a cash tick. They run from ScripCode 8 up to PerChange 38, and
        /// BFTickStruct carries on from 39 for the same message.
        /// </summary>
        public enum BCTickStruct
        {
            ScripCode = 8,
            Open,
            Close,
            High,
            Low,
            TotalTrades,
            TotTradedQty,
            TurnOver,
            LastTradeQty,
            LastTradePrice,
            TotBuyQty,
            TotSellQty,
            TradeValueFlag,
            Trend,
            SunFlag,
            AllnoneFlag,
            LowerCkt,
            UpperCkt,
            AvgTradePrice,
            BestBuyRate1,
            TotBuyQty1,
            BestSellRate1,
            TotSellQty1,
            ExchangeTime,
            YearlyHigh,
            YearlyLow,
            PrevTrdTime,
            TradedQty,
            setlementPrice,
            PriceChangeNew,
            PerChange
        }
        public enum BFTickStruct
        {
            /// <summary>
            /// Starts at 39, straight after BCTickStruct.PerChange (38), so these fields come after
            /// the cash tick fields. OIDiffPercentage is 48.
            /// </summary>
            SpotPrice = 39,
            CostOfCarry1,
            CostOfCarry2,
            OITime,
            OI,
            OIHigh,
            OILow,
            PreviousOI,
            OIDifference,
            OIDiffPercentage
        }
        public enum BestServer
        {
            Feed = 1,
            Trade
        }
        /// <summary>
        /// Transcode sits at position 7 and the rest follow on, so OfferPrice is 12 and
        /// TotalSellQty is 14.
        /// </summary>
        public enum BidOffer
        {
            Transcode = 7,
            ScripCode,
            BidQty,
            BidPrice,
            OfferQty,
            OfferPrice,
            TotalBuyQty,
            TotalSellQty
        }
        public enum BrowserOption
        {
            OpenSecure,
            OpenNewWindow
        }
        /// <summary>
        /// Implicit ordinals from OrderID 0. The second and third legs repeat the same field block,
        /// so adding a field inside one block shifts every position after it.
        /// </summary>
        public enum BulkOrderFNOResponse
        {
            OrderID,
            OrderQuantity,
            OrderPrice,
            ScripCode,
            OrderDateTime,
            GoodTill,
            GoodTillDate,
            OrderType,
            TransactionType,
            OrderTriggerPrice,
            SegmentID,
            ExchangeID,
            AfterHour,
            BlockedAmount,
            SuccessFlag,
            ErrorString,
            ExchangeStatus,
            ErrorNo,
            FutrbOrderType,
            InstrumentType,
            ExpiryDate,
            RbionType,
            StrikePrice,
            CaLevel,
            AllOrNone,
            OpenClose,
            SpreadPriceDifference,
            TokenID2,
            ScripCode2,
            InstrumentType2,
            ExpiryDate2,
            RbionType2,
            StrikePrice2,
            CaLevel2,
            AllOrNone2,
            OpenClose2,
            TransactionType2,
            OrderQty2,
            OrderPrice2,
            OrderExecQty2,
            OrderAvgPrice2,
            TokenID3,
            ScripCode3,
            InstrumentType3,
            ExpiryDate3,
            RbionType3,
            StrikePrice3,
            CaLevel3,
            AllOrNone3,
            OpenClose3,
            TransactionType3,
            OrderQty3,
            OrderPrice3,
            OrderExecQty3,
            OrderAvgPrice3,
            FnoSquareOff,
            RmsCode
        }
        public enum BullBearNames
        {
            Bullish,
            Bearish,
            BullishReversal,
            BearishReversal
        }
        /// <summary>
        /// Runs from SegmentId 8 to PerChange 42, which makes 35 consecutive fields.
        /// </summary>
        public enum COMMTickStruct
        {
            SegmentId = 8,
            SecurityCode,
            LastUpdateTime,
            LastTradeTime,
            LastTradePrice,
            LastTradeQuantity,
            TotalBuyQty,
            TotalSellQty,
            ClosePrice,
            OpenPrice,
            HighPrice,
            LowPrice,
            Volume,
            AverageTradedPrice,
            PriceChange,
            OpenInterest,
            DailyPriceRange,
            LifeTimeHigh,
            LifeTimeLow,
            SpotPrice,
            BuyPrice1,
            Buyquantity1,
            SellPrice1,
            Sellquantity1,
            PrevTradedTime,
            PrevTradedQty,
            OiTime,
            OiHigh,
            OiLow,
            PrevOi,
            OiDiff,
            OiDiffPerc,
            SetlementPrice,
            PriceChangeNew,
            PerChange
        }
        public enum CallValidity
        {
            Intraday = 1,
            BTST,
            Momentum,
            Positional
        }
        public enum Caller
        {
            AWL,
            Scanner,
            Graph
        }
        /// <summary>
        /// Implicit ordinals, from RequestNo 0 to FATCA 32. The order has to match the field order
        /// of the message.
        /// </summary>
        public enum CloneAdminUserinfo
        {
            RequestNo,
            CustomerID,
            ClientType,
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
            LoginID,
            S2kID,
            Address1,
            Address2,
            City,
            EmailId,
            ProductID,
            DOB,
            ErrorStatus,
            ErrorMsg,
            IsEMFAllowed,
            EqGroupId,
            KYC_INDICATOR,
            KYC_LINK,
            KYC_STATUS,
            KYC_RECT_GRACE_DATE,
            KYC_RECT_DUE_DATE,
            KYC_UNIQUE_ID,
            FATCA
        }
        public enum DOCFConditionID
        {
            HighoftheDay = 1,
            LowoftheDay,
            LTQGrtThanOrEqlToQty,
            LTQGrtThanOrEqlToLkhs,
            LTQGTOETQAndLTQGTOETL,
            LTQGTOETQORLTQGTOETL,
            Expressions,
            PriceGainerPer,
            PriceLoserPer,
            NewHigh,
            NewLow,
            FiftyTwoWkHigh,
            FiftyTwoWkLow,
            VolAboveLast1WkAvg,
            VolAboveLast2WkAvg,
            UpperCicuit,
            LowerCiruit,
            OISpurtPer,
            OIDownPer,
            IVGrtThnPer,
            IVLessThnPer,
            Trending,
            RecoverFromDaysLow,
            FallFromDaysHigh
        }
        /// <summary>
        /// Backed by short. Daily is 0, so default(DataTypeEnum) is Daily and not None.
        /// </summary>
        public enum DataTypeEnum : short
        {
            Daily,
            Intraday,
            XYRange,
            Conditions,
            Actions,
            None
        }
        /// <summary>
        /// The positions run from 10 to 13: uniqueId 10, ResponseStatus 11, Graphkey 12 and
        /// updatedTime 13.
        /// </summary>
        public enum DeleteAlertResponse
        {
            uniqueId = 10,
            ResponseStatus,
            Graphkey,
            updatedTime
        }
        /// <summary>
        /// Starts at 1, so SessionId is 1 and Data is 5. Position 0 has no name.
        /// </summary>
        public enum Header
        {
            SessionId = 1,
            Transcode,
            RequestId,
            CompressionInd,
            Data
        }
        /// <summary>
        /// Exchange2, DateTime2 and TransCode2 (5 to 7) repeat the first three fields in the same
        /// order.
        /// </summary>
        public enum FeedHeader
        {
            Exchange = 1,
            DateTime,
            TransCode,
            CompressIndicator,
            Exchange2,
            DateTime2,
            TransCode2
        }
        /// <summary>
        /// RowCount is the last member, so its value 35 equals the number of columns before it. Any
        /// new column has to go before RowCount.
        /// </summary>
        public enum GridMemoryTableStruct
        {
            ExchangeName,
            ScripCode,
            ScripName,
            ExchangeNameShort,
            InstrumentType,
            LastTradedQty,
            LastTradedPrice,
            BidQty,
            BidPrice,
            OfferPrice,
            OfferQty,
            OpenPrice,
            High,
            Low,
            ClosePrice,
            LastTradedTime,
            PercentageChange,
            VolumeQty,
            VolumeTo,
            TickAverage,
            PreviousTradedValue,
            CallPut,
            StrikePrice,
            LotSize,
            LifeTimeHigh,
            LifeTimeLow,
            UpperCiruit,
            LowerCiruit,
            Underlying,
            Tender,
            PriceQuotation,
            OpenInterest,
            ExpiryDate,
            PreviousBid,
            PreviousOffer,
            RowCount
        }
        public enum GraphKey
        {
            ExchangeName,
            ScripCode,
            DataType,
            Interval,
            CorporateAction,
            NoofDays,
            StartDate,
            EndDate
        }
        /// <summary>
        /// Starts at 1, so D is 1 and Y is 6. A zero value matches no interval.
        /// </summary>
        public enum DailyIntervals
        {
            D = 1,
            W,
            M,
            Q,
            H,
            Y
        }
        public enum GraphIntervalType
        {
            INTRADAY,
            DAILY,
            WEEKLY,
            MONTHLY,
            QUARTERLY,
            HALFYEARLY,
            YEARLY,
            XYRANGEDATA
        }
        public enum GraphDataType
        {
            Graph,
            Daily,
            IntraDay,
            OpenInterest,
            Average,
            MissingTick
        }
        public enum DownloadType
        {
            FirstTime,
            Updated
        }
        public enum DisplayType
        {
            OnChart,
            OffChart
        }
        /// <summary>
        /// RequestId is 3 and TranCode jumps to 7, so TotalRecord is 8 and ScripCode is 11. Count
        /// is 12, one past the last data field.
        /// </summary>
        public enum GraphHeaderStruct
        {
            RequestId = 3,
            TranCode = 7,
            TotalRecord,
            RecordsNow,
            IsLastRecord,
            ScripCode,
            Count
        }
        /// <summary>
        /// Shares positions 3 and 7 to 11 with GraphHeaderStruct, then adds the daily OHLC fields
        /// from 12. Close is 15, PerChange is 17 and Count is 18.
        /// </summary>
        public enum DailyGraphHeaderStruct
        {
            RequestId = 3,
            TranCode = 7,
            TotalRecord,
            RecordsNow,
            IsLastRecord,
            ScripCode,
            Open,
            High,
            Low,
            Close,
            Quantity,
            PerChange,
            Count
        }
        /// <summary>
        /// The depth levels are triples of price, quantity and number of orders. BuyPrice1 is 12,
        /// BuyPrice5 is 24, SellPrice1 is 27 and SellNoOfOrder5 is 41. Positions 7 and 8 have no
        /// name.
        /// </summary>
        public enum DepthStruct
        {
            LastTrdTime = 6,
            ScripCode = 9,
            TotBuyQty,
            TotSellQty,
            BuyPrice1,
            BuyQty1,
            BuyNoOfOrder1,
            BuyPrice2,
            BuyQty2,
            BuyNoOfOrder2,
            BuyPrice3,
            BuyQty3,
            BuyNoOfOrder3,
            BuyPrice4,
            BuyQty4,
            BuyNoOfOrder4,
            BuyPrice5,
            BuyQty5,
            BuyNoOfOrder5,
            SellPrice1,
            SellQty1,
            SellNoOfOrder1,
            SellPrice2,
            SellQty2,
            SellNoOfOrder2,
            SellPrice3,
            SellQty3,
            SellNoOfOrder3,
            SellPrice4,
            SellQty4,
            SellNoOfOrder4,
            SellPrice5,
            SellQty5,
            SellNoOfOrder5
        }
        /// <summary>
        /// Only the positions that are read have names: 5, 6 and 9.
        /// </summary>
        public enum EnumBestScripsStrategy
        {
            TotalRecs = 5,
            NoofRecs = 6,
            ScripPart = 9
        }
        /// <summary>
        /// UnKnown is -1, so General is 0 and is also default(ExCode). The other codes follow on,
        /// ending with MF at 10.
        /// </summary>
        public enum ExCode
        {
            UnKnown = -1,
            General,
            NseCash,
            NseFNO,
            NseCUR,
            BseCash,
            BseFNO,
            MCX,
            NCDEX,
            NSECURR,
            MCXCURR,
            MF
        }
        public enum ExchMessageData
        {
            BranchNumber = 8,
            BrokerNumber,
            AuctionCode,
            Reserved,
            MarketMessage
        }
        /// <summary>
        /// Starts at 9, so AckCode is 12 and ProductCode is 33.
        /// </summary>
        public enum FOOrderConfirmationTick
        {
            ExchangeCodeTradeServer = 9,
            CustomerID,
            MsgLength,
            AckCode,
            PelralixOrderID,
            CustomerID2,
            ErrorMessage,
            ExchangeOrderID,
            ExchangeGTDDate,
            DisclosedQty,
            PelralixScripCode,
            InstrumentType,
            Symbol,
            ExpiryDate,
            StrikePrice,
            OptionType,
            BuySellIndicator,
            OrderQty,
            OrderPrice,
            TriggerPrice,
            OpenClose,
            CoverUncover,
            ExchangeDateTime,
            ExchangeGTD,
            ProductCode
        }
        /// <summary>
        /// The cash codes are implicit and run from 1 (CashNewOrderConfirmation) to 21
        /// (OrderPriceConfirmation). The FO codes are explicit and not sorted, so compare them by
        /// name and not by range. Any new cash code has to stay below 2012 so it does not clash
        /// with them.
        /// </summary>
        public enum ExchangeAckCode
        {
            CashNewOrderConfirmation = 1,
            CashNewOrderRejection1,
            CashModifyOrderConfirmation,
            CashModifyOrderRejection,
            CashCancelOrderConfirmation,
            CashCancelOrderRejection,
            CashTradeConfirmation,
            CashOrderExpired,
            CashServeillenceRejection,
            CashOrderTriggered,
            CashOrderFrezzed,
            CashEngineRejection,
            CashRMMRejection1,
            CashRMMRejection2,
            CashNewOrderRejection2,
            CashNewOrderConfirmationTradeModification,
            CashNewOrderRejectionTradeModification,
            CashAdvOrderModifyConfirmation,
            CashAdvOrderCancelConfirmation,
            CashAdvOrderTrailConfirmation,
            OrderPriceConfirmation,
            /// <summary>
            /// These values are set one by one and are independent of the cash block above,
            /// including FOOrderExpiry at 9002.
            /// </summary>
            FONewOrderConfirmation = 2073,
            FOMarketOrderConformation = 2012,
            FONewOrderRejection = 2231,
            FOModifyOrderConfirmation = 2074,
            FOModifyOrderRejection = 2042,
            FOCancelOrderConfirmation = 2075,
            FOCancelOrderRejection = 2072,
            FOTradeConfirmation = 2222,
            FOOrderTriggered = 2212,
            FOOrderFrezzed = 2170,
            FONewOrderRejection2 = 2331,
            FONewOrderRejection3 = 2332,
            FOModifyRejection2 = 2142,
            FOCancelOrderRejection2 = 2172,
            FOOrderExpiry = 9002
        }
        public enum FOTurnOverUpdation
        {
            Cash = 1,
            Future,
            Option
        }
        public enum FutureOptions
        {
            Cash = 1,
            FUT,
            CE,
            PE
        }
        public enum FibToolKey
        {
            LineType,
            GraphName,
            LineName,
            RetPrice,
            StartDateTime,
            StartTime,
            StartPrice,
            EndDateTime,
            EndTime,
            EndPrice,
            RetDate,
            RetTime
        }
        /// <summary>
        /// The values are not in declaration order: ReqId is 3, ResponseStatus 8, UniqueID 9,
        /// Message 10, GraphKey 11 and ToolKey 12.
        /// </summary>
        public enum GraphSettingsAlert
        {
            UniqueID = 9,
            ReqId = 3,
            ResponseStatus = 8,
            Message = 10,
            GraphKey,
            ToolKey
        }
        public enum HeckylConditionCode
        {
            News = 1,
            Events,
            Upgrade,
            Downgrade,
            StakeBuySell,
            FundActivity,
            BrokerReport,
            CorporateAction,
            NewListing,
            EconomicEvent,
            EconomicCalendar,
            BulkDelas,
            Earnings,
            UpcomingIPO
        }
        /// <summary>
        /// Positions 8 to 12 form the same header block used by HeckylBulkDealDataStruct. The
        /// record fields start at Exchange, which is 13.
        /// </summary>
        public enum HeckylBrokerageReportStruct
        {
            ConditionCode = 8,
            Version,
            TotalRecords,
            CurrentRecords,
            IsLastPacket,
            Exchange,
            Token,
            Action,
            BrokerageName,
            Link,
            CompanyName,
            PriceOnReportDate,
            ReportDate,
            ReturnPercent,
            TargetPrice
        }
        public enum HeckylBulkDealDataStruct
        {
            ConditionCode = 8,
            Version,
            TotalRecords,
            CurrentRecords,
            IsLastPacket,
            Exchange,
            Token,
            Action,
            CompanyName,
            PubDate,
            DealId,
            DealValueInCr,
            DimValue,
            Quantity,
            TradePrice
        }
        public enum CloseCallType
        {
            Target1Achieved,
            Target2Achieved,
            TargetAchieved,
            StopLossTriggered,
            Exit,
            Open
        }
        /// <summary>
        /// Starts at 1, so MRPT is 11.
        /// </summary>
        public enum DynaTradeResponseHeader
        {
            SessionId = 1,
            TranCode,
            RequestId,
            CompressStatus,
            NoOfRec,
            TotalNoOfRec,
            Error,
            Exchange,
            Count,
            CustId,
            MRPT
        }
        public enum FAuthSubDetils
        {
            CustomerID,
            FirstName,
            LastName,
            Email,
            Service,
            Mobile,
            LaunchPassword,
            Pelralix2FAStatus,
            ErrorCode,
            ErrorMessage
        }
        public enum ATCDivergencePattern
        {
            NoDraw,
            PaintMeBar,
            ConnectLine,
            ConnectLineAll,
            TrendMarker
        }
        public enum FeedRequest
        {
            FeedServerPrimConn,
            FeedServerPrimReq,
            FeedServerSeconReq
        }
    }
}
