/*
 * Holds two small loaders that rebuild shared lists on Constants, followed by many enums that give
 * names to integer codes. NormalDpListLoader reads five saved DP ids from UserSettings into
 * Constants.lstDpIDNormal, and AdminNamesLoader copies a caller-supplied list into
 * Constants.lstPB. Both clear their target first, then refill it. Any exception is caught and
 * handed to ErrorLogger.Log instead of reaching the caller, so a failed load leaves a cleared or
 * partly filled list. The enums mostly rely on implicit numbering: each member without an explicit
 * value takes the previous member's value plus one. Reordering or inserting members therefore
 * changes the numbers of everything that follows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// Rebuilds Constants.lstDpIDNormal from the five DpId settings, keeping their order and
        /// dropping blanks and repeats. It holds no state of its own, so one instance can be reused
        /// and Load can be called again at any time to resync the list with the current settings.
        /// </summary>
        [Serializable]
        internal sealed class NormalDpListLoader
        {
            /// <summary>
            /// Walks DpId1 to DpId5 in order and appends each value not already present. For
            /// example, with DpId1 = "A", DpId2 = "A", DpId3 = "" and DpId4 and DpId5 null, the
            /// result is ["A"]: the second "A" hits the Contains check, and the empty and null
            /// values fail the emptiness test.
            /// </summary>
            internal void Load()
            {
                try
                {
                    // The list is emptied before the settings are read, so values from an earlier
                    // call never survive. If a later step throws, callers see a shorter list
                    // rather than the old one.
                    Constants.lstDpIDNormal.Clear();
                    // The array order decides the list order and which copy of a repeated id is
                    // kept: the first slot holding it wins.
                    string[] savedDpIds =
                    {
                        UserSettings.DpId1,
                        UserSettings.DpId2,
                        UserSettings.DpId3,
                        UserSettings.DpId4,
                        UserSettings.DpId5
                    };
                    foreach (string dpId in savedDpIds)
                    {
                        // Skipping repeats here keeps each id at most once. The check runs before
                        // the emptiness test, but null and empty values are never added, so they
                        // can never match here.
                        if (Constants.lstDpIDNormal.Contains(dpId))
                        {
                            continue;
                        }
                        // Besides null and empty, a value equal to the fixed literal compared here
                        // is also left out of the list.
                        if (!string.IsNullOrEmpty(dpId) && dpId.ToString() != "UNREADABLE")
                        {
                            Constants.lstDpIDNormal.Add(dpId);
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception text is logged under GeneralEvents.Reference and not rethrown.
                    // Callers get no signal that the list may be incomplete.
                    ErrorLogger.Log(GeneralEvents.Reference, null, e.ToString());
                }
            }
        }
        /// <summary>
        /// Replaces the contents of Constants.lstPB with the entries in adminUsers. The caller must
        /// assign the public field before calling Load, because the constructor leaves it unset.
        /// </summary>
        private sealed class AdminNamesLoader
        {
            /// <summary>
            /// The source list for Load. It stays null until a caller assigns it, and Load reads
            /// whatever it holds at call time.
            /// </summary>
            public List<AdminUserInfo> adminUsers;
            /// <summary>
            /// Sets nothing, so adminUsers starts out null.
            /// </summary>
            public AdminNamesLoader()
            {
            }
            /// <summary>
            /// Clears lstPB, then appends every element of adminUsers in order. Because Clear runs
            /// first, anything AddRange throws (for example when adminUsers was never assigned) is
            /// caught and logged after the old contents are already gone. The list is not restored.
            /// </summary>
            internal void Load()
            {
                try
                {
                    Constants.lstPB.Clear();
                    Constants.lstPB.AddRange(this.adminUsers);
                }
                catch (Exception e)
                {
                    ErrorLogger.Log(GeneralEvents.Reference, null, e.ToString());
                }
            }
        }
        /// <summary>
        /// Exchange through Same are numbered 0 to 4. IndexCode is pinned to 9, so 5 to 8 have no
        /// name, and casting such a number gives an unnamed value whose ToString is just the
        /// digits.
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
        /// Numbered implicitly from Login_LogOff = 0 in declaration order, so RectangleBox, the
        /// last member on its own line, is 208. Inserting or removing any member before another
        /// shifts that member's number. Code that stores, sends or compares these values as
        /// integers would then read a different action. New members are only harmless to existing
        /// numbers when added after the last implicitly numbered one.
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
            RectangleBox,
            /// <summary>
            /// Numbering continues across these packed lines: ABCDTrendline follows RectangleBox,
            /// so it is 209, ACTION_14 is 210, and so on.
            /// </summary>
            ABCDTrendline, ACTION_14, ACTION_15, AddIndicator, AddLineExtensionIndicator, AddPriceAlert, AddScrip, AddStudytoChart,
            AdvOrder_BuySidebar, AdvOrder_BuySidebar3, AdvOrder_SellSidebar, AdvOrder_SellSidebar3, AdvancedMarketSummary, Annotation, ApplyMultipleStudy, ArrowTrendline,
            AutomaticSave, BSEFO_VIEWCHART, BasketOrder, BoSl, Buy1, BuyMarket, BuyQuantiyDisclose, BuySell1,
            Buy_Order, CandlestickCharttype, CandlestickTimeframe, CashBracketOrderBuy, CashBracketOrderBuy_Trailing, ChangeFirstBoardSettings, ChangeGraphview,
            ChangeSymbol, ChartCenterScroll, ChartScrollBackward, ChartScrollForward, ChartZoomBearishCandle, ChartZoomBullishCandle, ClearGraph, ClearStudies,
            CloneTrendline, Close, CloseChart, ColorPreferences, CompareChart, ContractfromRightverticalaxis, ConvertOrAlgo, ConvertToChart,
            ConvertToRealtimeChart, CoordinateRangeCalculationTooltip, CorporateAction, Cover, CrossHair, CustomTimeframe, D3PopUp, DailyTimeFrame,
            DecreaseVolumeStyle, DecrementQuantity, DecrementTimeFrame, DeleteTool, DownArrow, DownloadReport, DrawLTPBreakLine, DummyDefaultAction,
            EnhancedCandlestickCharttype, EntryToolbox, Exit, FibonacciArc, FibonacciFan, FibonacciTime, FontSetting, FreeDrawing,
            FreezeBuyOrder, FreezeSellOrder, FullScreenchart, Fundamentals, GlobalChartSetting, GraphOrdersShowHide, GraphPropertiesbox, HalfYearlytimeFrame,
            Heikin_AshiCharttype, HideGraph, HideShowDataValue, HideShowDotsLine, HideShowToolbar, HistoricalData, Holdings,
            HorizontalTrendLine, HourTimeframe, INTERVAL10MINTIMEFRAME, INTERVAL15MINTIMEFRAME, INTERVAL30MINTIMEFRAME, IgniteSettings, IgniteSettingsLevels, IncreaseVolumeStyle,
            IncrementQuantity, IncrementTimeFrame, Indicator, IntraWeek5min, Intraday1min, Intraday5min, IntradayTimeframe, LTPDEPTHBROADCAST,
            LastMonthCharttype, LayOutSetting, LeftRightwithLTP, LineCharttype, MFMainStockBoard, MFOrderReport, MarketView,
            MinuteTimeframe, MonthandYear, Monthlytimeframe, MoveScripDown, MoveScripToBottom, MoveScripToTop,
            MoveScripUp, MoveToEnd, MoveToStart, NEW, NetPosition, Neutral,
            NewBuyAdvanceOrder, NewBuyAdvanceOrder_2L, NewBuyAdvanceOrder_GTD, NewBuyAdvanceOrder_GTD_Limit, NewBuyAdvanceOrder_STP, NewBuyOrder, NewBuyOrderAfterMarket, NewBuyOrder_Bracket,
            NewExitAdvanceOrderDepth, NewExitNormalOrder, NewOrderStatus, NewSellAdvanceOrder, NewSellAdvanceOrder_2L, NewSellAdvanceOrder_GTD, NewSellAdvanceOrder_GTD_Limit, NewSellAdvanceOrder_STP,
            NewSellOrder, NewSellOrderAfterMarket, NewSellOrder_Bracket, News, NoAction, ObjectTreeHideShow, Open, OpenAlertToTrade,
            OpenChart, OpenMarketDepthWindow, OpenNormalGraph, OpenPriceAlert, OpenStockBoard, OptionCalculator, OrderBook,
            OrderReport, Order_Entry, OtherChart, PAPopUp, PaintBrush, PaintStudy_BracketBuy, PaintStudy_BracketSell, PaintStudy_BracketTrailingBuy,
            PaintStudy_BracketTrailingSell, PaintStudy_Cash_FullyExecuted_Report, PaintStudy_Cash_Pending_Report, PaintStudy_Comm_Billwise_Pnl_Report, PaintStudy_Comm_MTM_Report, PaintStudy_Comm_Trade_Summary_Report, PaintStudy_Commodity_FullyExecuted_Report, PaintStudy_Commodity_Pending_Report,
            PaintStudy_CopyToMyAnalysis, PaintStudy_Display_ToolBar, PaintStudy_DsblOrdwnd, PaintStudy_FibonacciExtenssion, PaintStudy_FnO_FullyExecuted_Report, PaintStudy_FnO_Pending_Report, PaintStudy_Hide_UnHide_Studies, PaintStudy_Hide_Unhide_Tools,
            PaintStudy_IgniteBuy, PaintStudy_IgniteSell, PaintStudy_LoadOptionChain, PaintStudy_Ops_BPL_Summary, PaintStudy_Ops_MTM_Summary, PaintStudy_Ops_Trade_Summary, PaintStudy_Pencil, PaintStudy_Pending_Rejected_Request_Report,
            PaintStudy_Pitch_Fork, PaintStudy_SAM, PatternCandle, PeerComparison, PlaceBuyOrder, PlaceOrder, PlaceSellOrder,
            Properties, QtyMarketOrder, Quarterlytimeframe, Quote, RECENTLY_OPENED_GRAPH_RSI_SERVER_ON, ReconnectClientData, RedrawChart, Refresh,
            ReloadChart, RemoveAllTrendLine, RemoveIndicator, RemoveToolBox, RemoveTrendLine, Research, Reset, ResetZoom,
            RetracementTrendline, RightClickDelete, SLToolbox, STRATEGY_FIB_2X, STRATEGY_FIB_3X, SaveAnalysis, ScanPriceAlert, ScripInfo,
            ScripOrderStatus, ScrollToRightByOneCandle, ScrollToRightByOneScreen, Search, SearchClient, SellMarket, SellQuantiyDisclose, Sell_Order,
            SetbarGraphCharttype, SettingWindow, Share, ShowAdvancedOrderReport, ShowAlertToTrade, ShowAllTrendline, ShowBasketOrder, ShowBulkOrder,
            ShowConstantInterval, ShowContextMenu, ShowDPHolding, ShowDataValue, ShowFundTransfer, ShowGTTOrderReport, ShowHelp, ShowLimitStatement,
            ShowMFOrder, ShowMapwithStudy, ShowMarginReport, ShowMarketDepth, ShowMutualFundReport, ShowNetPosition, ShowNotifications, ShowOrderReport,
            ShowPortfolio, ShowPriceAlert, ShowQuantiyDisclosure, ShowScripInfo, ShowTopToolbar, ShowTradeReport, ShowTurnOverReport, SmtSearch,
            SnapOrder, SnapQuote, SoundOnTrade, SpreadOrder, SpreadOverlay, Symbol, TargetToolbox, TestPrint,
            Ticker, TileHorizontally, TileVertically, TimeAndSales, Timer, ToolTipSetting, TradeBook, TradeReport,
            TrendLineToolbox, UnmapStudy, UpArrow, VerticalTrendLine, ViewStockBoard, VolumebarDisplay, WatchListClose,
            WatchListOpen, WeeklyTimeframe, WindowLayoutSettings, Yearlytimeframe,
            /// <summary>
            /// Each name here is an alias that takes an existing member's value rather than a new
            /// one. For example, MarketDepth equals Market_Depth and NONE equals None. Aliases
            /// compare equal, cannot both appear as case labels in one switch, and Enum.ToString on
            /// such a value may return either name. Because they come last, they do not shift the
            /// numbering of any earlier member.
            /// </summary>
            CashPendingReport = Cash_Pending_Report, Heikin_Ashi = HeikinAshi, MarketDepth = Market_Depth, MoveLeft = Move_Left, MoveRight = Move_Right, NONE = None, New = NEW, OptionChain = Option_Chain, PriceAlert = Price_Alert, TrendLine = Trend_Line, ZoomIn = Zoom_In, ZoomOut = Zoom_Out
        }
        /// <summary>
        /// MarketDepth is 0 here, unrelated to ActionName.MarketDepth, so the two enums cannot be
        /// cast into each other by name.
        /// </summary>
        public enum ActionType
        {
            MarketDepth,
            Chart,
            HeatMap,
            ChartBook
        }
        /// <summary>
        /// Starts at 8, so MessageCode = 8, Price = 9 and HLIndicator = 10. Zero, the default, has
        /// no name.
        /// </summary>
        public enum ActionWatch
        {
            MessageCode = 8,
            Price,
            HLIndicator
        }
        /// <summary>
        /// Numbered from 5: Price_Touch_Proximal_Line = 5 and AlertBeforePriceTouchProximalLine =
        /// 6. Crossing, Inside and Outside are pinned to 7, 8 and 9, which happen to follow on
        /// without a gap.
        /// </summary>
        public enum Alert1ZoneCondition
        {
            /// <summary>
            /// DescriptionAttribute text is only visible to code that reads it through reflection.
            /// Enum.ToString still returns the member name, so renaming a member does not change
            /// this text, and editing the text does not change the name.
            /// </summary>
            [Description("Price Touch Proximal Line")]
            Price_Touch_Proximal_Line = 5,
            [Description("Alert Before Price Touch Proximal Line")]
            AlertBeforePriceTouchProximalLine,
            Crossing = 7, Inside = 8, Outside = 9
        }
        /// <summary>
        /// Runs from SetAlert = 1 through DeleteAll = 14 by implicit steps. The explicit values
        /// from 15 upward continue that run, so the whole enum covers 1 to 28 with no gaps and no
        /// zero member.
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
            DeleteAll,
            /// <summary>
            /// These values are written out explicitly, so inserting a member above them does not
            /// move them. AlertSubscriptionRequest stays 15 even if DeleteAll's number changes.
            /// </summary>
            AlertSubscriptionRequest = 15, CURRENT = 16, Cancelled = 17, Combined_Breakout = 18, Combined_Zone_Trigger = 19, Feed = 20, Forming = 21, InZone = 22,
            Inactivation = 23, Notification = 24, OHLC = 25, Signal = 26, Strategy_Signal = 27, TriggeredFeed = 28
        }
        /// <summary>
        /// CandleCloseInsideZone = 7, then the comparison members take 8 to 12.
        /// </summary>
        public enum Alert2ZoneCondition
        {
            /// <summary>
            /// The shown description text differs from the member name. Code that finds a member by
            /// its description must match this exact text, including its spacing.
            /// </summary>
            [Description("Candle Form  Inside Zone")]
            CandleCloseInsideZone = 7,
            EqualTo = 8, GreaterThan = 9, GreaterThanOrEqualTo = 10, LessThan = 11, LessThanOrEqualsTo = 12
        }
        /// <summary>
        /// PriceLeavingTheZone = 8 and PriceCloseBelowTheZone = 9 by implicit step. The Entry
        /// members are pinned to 10, 11 and 12.
        /// </summary>
        public enum Alert3ZoneCondition
        {
            [Description("Price Leaving The Zone")]
            PriceLeavingTheZone = 8,
            [Description("Price Close Below The Zone")]
            PriceCloseBelowTheZone,
            Entry1Percentage = 10, Entry2Percentage = 11, Entry3Percentage = 12
        }
        /// <summary>
        /// Declaration order differs from value order: ReceivedFullData = 1 is declared after
        /// transcode = 2 and RequestID = 3. NoofRec has no explicit value, so it takes TotalRec
        /// plus one, which is 10. Values 0 and 4 to 7 have no name.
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
        /// <summary>
        /// ResponseStatus is 9 here, while the ResponseStatus members of GraphSettingsAlert and
        /// DeleteAlertResponse are 8 and 11. Values with the same name are not interchangeable
        /// across these enums.
        /// </summary>
        public enum AlertGroupResponse
        {
            ResponseStatus = 9
        }
        /// <summary>
        /// N through T are 0 to 5, Fixed is 6 and NONE is 7. Because N is 0, a default-initialised
        /// AlertLineType reads as N, not NONE.
        /// </summary>
        public enum AlertLineType
        {
            N,
            P,
            D,
            E,
            S,
            T,
            Fixed, NONE
        }
        /// <summary>
        /// UniqueId through ToolCondition are 0 to 4, GroupName is 9, and IsTriggered = 11 starts a
        /// run giving InitiatedDate 12, TriggerValue 13 and TriggerDate 14. updatedTime = 17 gives
        /// validityDate 18. The numbers 5 to 8, 10, 15 and 16 have no name.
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
        /// <summary>
        /// New = 0, so the default value reads as New.
        /// </summary>
        public enum AlertStatus
        {
            New,
            Save
        }
        /// <summary>
        /// Numbered 0 to 5 in order, with None at 4. A default-initialised value is StockScanner,
        /// not None.
        /// </summary>
        public enum AlphaScreenModules
        {
            StockScanner,
            HideRibbonMenu,
            Topbar,
            NewScanner, None,
            /// <summary>The end-of-day tool windows (closed before the scanner opens in edit mode: MainWindow.MenuEdit_Click).</summary>
            EODC
        }
        /// <summary>
        /// Numbered from None = 0 by position. Apex, PelraLix and TradeTiger take the value of
        /// another member instead of a new one, so each compares equal to its target, and the pair
        /// cannot both be case labels in one switch.
        /// </summary>
        public enum AppIDs
        {
            None,
            All,
            Cash_FO,
            COMM,
            FT,
            TradeTigerPro,
            AD, AL, ANDROID, APEX, ATT, AdvisorialOn, Analyser, Apex = APEX,
            AppTradeTiger3, BankingMonk, Beta, BlackGoldCommodity, CA, CD, CMR, ClientLayer,
            ComTigerNew, Combined_TradeTiger, Commodity, DT, Dealer, Default, Desktop, EDELWEISS,
            EDELWEISS_DONGLE, EDELWEISS_WEB, EQ_TradeTiger, Elite, EliteWeb, Equity, Evolution, FO_TradeTiger,
            HeatMap, IGNITE_Excel_App, IGNITE_SCANNER_APP, IT, Ignite, IndiaBulls, Jalnera, KitePlus,
            LOTUS, Lite, MCX, MCXTerminal, MF_IOB, MTWAG, MTrader, MobileTiger,
            MobileWeb2_AdvanceMarketSummuryFlow, MultiTerminal, NSEFUTURES, NSESLBSELB, NewHome, Nimble, NotAssigned, ODIN,
            PELRALIX, PelraLix = PELRALIX, PelralixBB, ProfessionalForOtherBroker, RIA, RichBlue, RollOver, SBWTool,
            SFSBullion, SKCOMMODITY, SKLIVE, SKUAT, SPEOD, SPR_Local, SPR_Web, ScripMasterDownloader,
            Sherukhan, SolvetixTigerTrader, StockTiger, SwingTraderPro, TRADETIGER, TS_IOB, TT, TT2,
            TT9, TTCommodity, TTDT, TTIJL, TTIgniteNext, TTLight, TTLite, TTPRO_Create,
            TTPlus, TTRM, TTSecurities, TTTrader, TTWEBHTML5, TTX, Tiger, TigerTrade,
            TradeTiger = TRADETIGER, TradeTigerBranch, TradeTigerCurrency, TradeTigerExchanges, TradeTigerFNO, TradeTigerFilllInformation, TradeTigerForBanking, TradeTigerIsec,
            TradeTigerLayer, TradeTigerLite, TradeTigerMobile, TradeTigerTS, TradeTigerUAT, TradeTigerV3, TradeTouch, Trader,
            TradermentorObbezo, WEB, WINDOWS, WT, Win, XTS, Xpresstrader, rabbitTT
        }
        /// <summary>
        /// Simple through ExponentialR are 0 to 5 by position. EXPONENTIAL is declared as an alias
        /// of Exponential, so the two are the same value.
        /// </summary>
        public enum AverageType
        {
            Simple,
            Exponential,
            Triangular,
            Variable,
            Weighted,
            ExponentialR,
            EMA, EXPONENTIAL = Exponential, ExponentialAverage, Expotential, MMA, RMA, SMA, SimpleAverage,
            SimpleMovingAverage, Time, V, VMA, WMA, WeightedAverage, WilderSmoothing, WildersExp
        }
        /// <summary>
        /// The underlying type is uint and numbering starts at 1, so Price = 1 through Vega = 4.
        /// The zero a default field holds has no name, and Enum.IsDefined reports false for it.
        /// </summary>
        public enum BB_1LOrdPref : uint
        {
            Price = 1u,
            IVol,
            Delta,
            Vega
        }
        /// <summary>
        /// Also uint from 1: AnyOrder = 1, AltOrder = 2, MaxHitSqOfOrder = 3. Zero is unnamed.
        /// </summary>
        public enum BB_1LOrdType : uint
        {
            AnyOrder = 1u,
            AltOrder,
            MaxHitSqOfOrder
        }
        /// <summary>
        /// PriceDiff = 1 through VegaDiff = 4, uint, with no zero member.
        /// </summary>
        public enum BB_2LOrdPref : uint
        {
            PriceDiff = 1u,
            PriceRatio,
            IVolDiff,
            VegaDiff
        }
        /// <summary>
        /// HitModel = 1, TwoLModel = 2, OneOneModel = 3. Zero is unnamed.
        /// </summary>
        public enum BB_2LOrdType : uint
        {
            HitModel = 1u,
            TwoLModel,
            OneOneModel
        }
        /// <summary>
        /// Starts at ScripCode = 8 and runs by single steps to PerChange = 38, for example Open =
        /// 9, LastTradePrice = 17, ExchangeTime = 31. Values 0 to 7 are unnamed. Adding a member in
        /// the middle renumbers every member after it.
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
        /// <summary>
        /// SpotPrice = 39 is one past BCTickStruct.PerChange = 38, so the two enums' values do not
        /// overlap. The run ends at OIDiffPercentage = 48.
        /// </summary>
        public enum BFTickStruct
        {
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
        /// <summary>
        /// Feed = 1 and Trade = 2 by step. LiveServer and PrimaryServer are pinned to 3 and 4. Zero
        /// is unnamed.
        /// </summary>
        public enum BestServer
        {
            Feed = 1,
            Trade,
            LiveServer = 3, PrimaryServer = 4
        }
        /// <summary>
        /// Transcode = 7 and ScripCode = 8, then BidQty through TotalSellQty take 9 to 14.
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
        /// <summary>
        /// Numbered from 0 by position, so OpenSecure is the default value, and None is just
        /// another member with a non-zero number.
        /// </summary>
        public enum BrowserOption
        {
            OpenSecure,
            OpenNewWindow,
            Browser, CLIENT, ContentFrame, Default, DirectURL, IndipendentOption, None, Normal,
            OnHyperLinkClick, OpenSecureView, SAME, Web
        }
        /// <summary>
        /// Numbered from OrderID = 0 to RmsCode = 56 purely by position. The unsuffixed members up
        /// to SpreadPriceDifference occupy 0 to 26. The suffix-2 block runs from TokenID2 = 27 to
        /// OrderAvgPrice2 = 40, the suffix-3 block from TokenID3 = 41 to OrderAvgPrice3 = 54, then
        /// FnoSquareOff = 55 and RmsCode = 56.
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
            /// <summary>
            /// TokenID2 is 27. The fourteen members through OrderAvgPrice2 must stay in this order
            /// to match the suffix-3 block.
            /// </summary>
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
            /// <summary>
            /// TokenID3 is 41, exactly fourteen after TokenID2, and each suffix-3 member is its
            /// suffix-2 counterpart plus 14. For example, OrderPrice3 (53) = OrderPrice2 (39) + 14,
            /// so inserting into only one block breaks that spacing.
            /// </summary>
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
        /// <summary>
        /// Bullish = 0 through BearishReversal = 3, then the remaining names continue by position
        /// from 4.
        /// </summary>
        public enum BullBearNames
        {
            Bullish,
            Bearish,
            BullishReversal,
            BearishReversal,
            BEAR, BEARHV_BEARFV, BULL, BULLHV_BULLFV, ScripMasteD_Bear_CE_ITM_15_20, ScripMasteD_Bear_CE_OTM_5_10, ScripMasteD_Bull_PE_ITM_20, ScripMasteD_Bull_PE_OTM_10_15
        }
        /// <summary>
        /// Starts at SegmentId = 8 and steps to PerChange = 42. Names that look like BCTickStruct
        /// ones carry different numbers: OpenPrice is 17 here, while BCTickStruct.Open is 9. Values
        /// must be read through the enum that matches the data being indexed.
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
        /// <summary>
        /// Intraday = 1 through Positional = 4, with no member for the default 0.
        /// </summary>
        public enum CallValidity
        {
            Intraday = 1,
            BTST,
            Momentum,
            Positional
        }
        /// <summary>
        /// AWL = 0, so a default Caller reads as AWL.
        /// </summary>
        public enum Caller
        {
            AWL,
            Scanner,
            Graph
        }
        /// <summary>
        /// Runs by position from RequestNo = 0 to FATCA = 32. DPClientID1 to DPClientID5 are 5 to
        /// 9, and the KYC members are 26 to 31. Inserting a member shifts every later number.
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
        /// <summary>
        /// HighoftheDay = 1 through FallFromDaysHigh = 24 with no gaps. Zero has no name.
        /// </summary>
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
        /// Stored as short. Daily = 0 is the default, and None is 5 rather than 0.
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
        /// uniqueId = 10, ResponseStatus = 11, Graphkey = 12, updatedTime = 13.
        /// </summary>
        public enum DeleteAlertResponse
        {
            uniqueId = 10,
            ResponseStatus,
            Graphkey,
            updatedTime
        }
        /// <summary>
        /// SessionId = 1 through Data = 5. Zero is unnamed.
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
        /// Exchange = 1 through TransCode2 = 7. The suffix-2 members are 5 to 7, each four after
        /// its unsuffixed counterpart.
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
        /// Numbered by position from ExchangeName = 0, with the last member placed at the end.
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
            /// <summary>
            /// RowCount is 35, equal to the number of members declared before it. Adding a member
            /// above it raises RowCount by one.
            /// </summary>
            RowCount
        }
        /// <summary>
        /// ExchangeName = 0 through EndDate = 7 by position.
        /// </summary>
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
        /// D = 1 through Y = 6.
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
        /// <summary>
        /// INTRADAY = 0, then DAILY to YEARLY are 1 to 6, matching DailyIntervals D to Y by number
        /// (WEEKLY = W = 2, YEARLY = Y = 6). A cast between the two lines up only while both keep
        /// this order. XYRANGEDATA is 7, with no DailyIntervals counterpart.
        /// </summary>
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
        /// <summary>
        /// Graph = 0 through MissingTick = 5 by position, then the packed names continue the count.
        /// Names such as DAILY = Daily and Intraday = IntraDay are aliases that share their
        /// target's value.
        /// </summary>
        public enum GraphDataType
        {
            Graph,
            Daily,
            IntraDay,
            OpenInterest,
            Average,
            MissingTick,
            All, BUFFERSCROLLED, Bar, BarChart, Basic, ByDate, ByTimeInterval, CASH,
            CHART, Candle, CandleData, CandleStick, Cash = CASH, Currency, DAILY = Daily, DATABUFFER,
            DATA_EOD, DATA_INTRADAY, DATA_TICK, DAY, DEFAULT, DEL, Day = DAY, Days,
            Default = DEFAULT, Derivative, DownLoadedData, EOD, ETInt, ETrade, ETrade1, EVENT_BAR,
            EVENT_VOLUME, EndOfDay, Eod = EOD, EodData, Equity, EquityCash, EquityFutures, EquityOptions,
            Exchange, Exclusively, FHTTT, FIELD, FIN1, FINO2, FUTSTK, FilteredData,
            Fixed, Full, FutureChart, Futures, FuturesAndOption, GeneralCandle, HISTORIC, HISTORY,
            HLCAvgHLC, Historical, HistoricalContinuous, HistoricalData, HistoricalExchange, History = HISTORY, Hod, INDEX,
            INTRADAY = IntraDay, Index = INDEX, IndexChart, IndicatorData, Intraday = IntraDay, IntradayPivot, LTStokal, LTT,
            Last, LineChart, Line_Only, Live, LiveData, LiveExchange, LiveStreaming, Livedata = LiveData,
            LoadPastData, LongArrayEntity, Ltp, MARKET, MIN, MONTHLY, MULTIDAY_INTRADAY, Minimum,
            Minute, MonetaryMovement, Monthly = MONTHLY, NSECurrent, NSECurrent1, NSEIndices, Normal, NormalChart,
            OFFDAY, OI, ONLINE, OidTOI, Optical, Oscillator, Other, R,
            Range, RealTime, RealTimeAfterFetch, Realtime = RealTime, Renko, ReplayData, SEC, SELECTEDDATE,
            SETK, STR, STokal, Scrip, ScriptValue, Seconds, Segment, Simple,
            Simulation, Stockdata, T, TICK, TICK_DATA, TIGGRAPH_COMPARE, TIME_GRAPH, TS_CLOSING,
            TS_PREVCLOSING, Tick = TICK, TickChart, TickData = TICK_DATA, TicksWise, TimeBased, TimeFrame, TimeLine,
            TimeWise, Trade, TrendIntraday, V, WEEKLY, Weekly = WEEKLY, XYGRAPHDATA, XYRange,
            candle = Candle, category, line, pivotintraday, rectangle, speed, volume,
            Admin, Iris
        }
        /// <summary>
        /// FirstTime = 0 is the default. The rest follow as 1 to 4.
        /// </summary>
        public enum DownloadType
        {
            FirstTime,
            Updated,
            Full, Incremental, NDLdt
        }
        /// <summary>
        /// OnChart = 0 and OffChart = 1, then the packed names continue by position. Overlay and
        /// overlay both alias OVERLAY.
        /// </summary>
        public enum DisplayType
        {
            OnChart,
            OffChart,
            ALONE, Both, Chart, DataPlot, EOD, FULLWINDOW, Graph, Grid,
            INFRAGRAPH, InPercentage, InSeparateWindow, Indicator, LINESTUDY, Line, MAIN, MAIN_CHART,
            NEW_PANEL, New, New_Indicator_Window, NonSharing, Numerical, OVERLAY, OutSideChart, Output,
            Overlay = OVERLAY, Overlayed, Pane, PanelStudy, PlotOMeter, Predefined, SECONDARY, SEPARATED,
            SParate, SamePanel, Separate, SeperateWindow, SingleCurve, SubChart, UpperIndicator, WINDOW,
            overlap, overlay = OVERLAY
        }
        /// <summary>
        /// RequestId = 3, then TranCode = 7 starts a run: TotalRecord 8, RecordsNow 9, IsLastRecord
        /// 10, ScripCode 11, Count 12.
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
        /// Shares GraphHeaderStruct's values up to ScripCode = 11, then continues with Open 12
        /// through PerChange 17, so Count is 18 here but 12 there. Count must be read through the
        /// enum that matches the data.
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
        /// LastTrdTime = 6, then ScripCode = 9, leaving 7 and 8 unnamed. TotBuyQty and TotSellQty
        /// are 10 and 11. Each depth level takes three consecutive values, so BuyPriceN = 12 + 3 ×
        /// (N − 1): BuyPrice1 = 12 and BuyPrice5 = 24.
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
            /// <summary>
            /// The sell side starts at 27, right after BuyNoOfOrder5 = 26, and follows the same
            /// three-value pattern: SellPriceN = 27 + 3 × (N − 1), ending at SellNoOfOrder5 = 41.
            /// </summary>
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
        /// All three values are explicit: TotalRecs = 5, NoofRecs = 6, ScripPart = 9.
        /// </summary>
        public enum EnumBestScripsStrategy
        {
            TotalRecs = 5,
            NoofRecs = 6,
            ScripPart = 9
        }
        /// <summary>
        /// UnKnown = −1, so General = 0 is the default value, and NseCash = 1 through MF = 10
        /// follow by step. The members from AB onward are all numbered explicitly or as aliases, so
        /// reordering them changes no value.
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
            MF,
            /// <summary>
            /// Explicit numbering resumes at 11, directly after MF = 10.
            /// </summary>
            AB = 11, AN = 12, B = 13, BC = 14, BCD = 15, BCM = 16, BCT = 17, BF = 18,
            BFO = 19, BFT = 20, BO = 21, BSE = 22, BSECM = 23, BSECapital = 24, BSECommodity = 25, BSECurr = 26,
            BSECurrency = 27, BSEDerivatives = 28, BSEEQ = 29, BSEEquity = 30, BSEFO = 31, BSEFuture = 32, BSE_CASH = BseCash, BSE_CM = BSECM,
            BSE_CUR = 33, BSE_EQ = BSEEQ, BSE_FO = BSEFO, BSE_FUTURE = BSEFuture, BSE_F_O = BSEFO, C = 34, CD = 35, CDS = 36,
            CDSEFO = 37, CDX = 38, CF = 39, CO = 40, COM = 41, CapitalMarket = 42, Cash = 43, D = 44,
            DGCX = 45, Der = 46, ETG = 47, Equity = 48, FNO = 49, GEN = 50, ICD = 51, Ignite = 52,
            M = 53, MCD = 54, MCXCurrency = 55, MCXE = 56, MCXEQ = 57, MCXFO = 58, MCXFUT = 59, MCXOPT = 60,
            MCXSX = 61, MCX_CURR = MCXCURR, MCX_SX = MCXSX, MCX_SX_CUR = 62, MFC = 63, MFILL = 64, MFT = 65, MFX = 66,
            MX = 67, MXCURRT = 68, MXT = 69, Mx = MX, N = 70, NBFO = 71, NC = 72, NCCURRT = 73,
            NCD = 74, NCDEXFO = 75, NCDEXFutures = 76, NCDEX_CURR = 77, NCDX = 78, NCE_CDS_FUTURES = 79, NCE_CDS_OPTIONS = 80, NCFO = 81,
            NCM = 82, NCO = 83, NCOMFutures = 84, NCOPR = 85, NCRMCD = 86, NCT = 87, NCX = 88, NDM = 89,
            NDX = 90, NF = 91, NFE = 92, NFO = 93, NFT = 94, NFUFutures = 95, NO = 96, NSE = 97,
            NSECM = 98, NSECOMDEX = 99, NSECapital = 100, NSECommodity = 101, NSECurr = NSECURR, NSECurrency = 102, NSEEquity = 103, NSEFO = 104,
            /// <summary>
            /// NSE_CUR aliases NseCUR (3), while NSE_CURR and NSECurr alias NSECURR (8). These are
            /// two different values despite the similar names.
            /// </summary>
            NSEFuture = 105, NSEOPT = 106, NSE_C = 107, NSE_CASH = NseCash, NSE_CD = 108, NSE_CM = NSECM, NSE_CUR = NseCUR, NSE_CURR = NSECURR,
            NSE_CURRENCY = NSECurrency, NSE_EQ = 109, NSE_FNO = NseFNO, NSE_FO = NSEFO, NSE_FUTIDX = 110, NSE_FUTURE = NSEFuture, NSE_FUTURES = 111, NSE_F_O_CURRENCY = 112,
            /// <summary>
            /// None is 117, not 0, so a default-initialised ExCode is General rather than None.
            /// </summary>
            NSE_MIBEX = 113, NSE_OPTIONS = 114, NSX = 115, NX = 116, None = 117, Others = 118, PO = 119, Q = 120,
            RB = 121, RM = 122, RN = 123, RQ = 124, Rm = RM, SLBM = 125, U = 126, W = 127,
            /// <summary>
            /// Lower-case names such as nse, bsecm and mcx alias their upper-case counterparts, so
            /// a case-insensitive Enum.Parse gives the same value whichever spelling it matches.
            /// </summary>
            Z = 128, bse = BSE, bseCUR = BSE_CUR, bseFO = BSEFO, bsecm = BSECM, mcx = MCX, mcxsx = MCXSX, ncdex = NCDEX,
            ndx = NDX, nse = NSE, nseFO = NSEFO, nsecm = NSECM, nsefo = NSEFO
        }
        /// <summary>
        /// BranchNumber = 8 through MarketMessage = 12.
        /// </summary>
        public enum ExchMessageData
        {
            BranchNumber = 8,
            BrokerNumber,
            AuctionCode,
            Reserved,
            MarketMessage
        }
        /// <summary>
        /// Starts at ExchangeCodeTradeServer = 9 and steps to ProductCode = 33. CustomerID is 10
        /// and CustomerID2 is 15, and they are separate values.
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
        /// The Cash codes run by step from 1 to 21 (CashTradeConfirmation = 7,
        /// OrderPriceConfirmation = 21). Later members are pinned explicitly, so inserting among
        /// the Cash codes shifts only those.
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
            /// The FO codes are explicit and neither contiguous nor ascending:
            /// FOMarketOrderConformation = 2012 is declared after FONewOrderConfirmation = 2073.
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
            FOOrderExpiry = 9002,
            /// <summary>
            /// From 9003 onward every value is explicit. ExchangeRejected is an alias of
            /// EXCHANGE_REJECTED (9016), so the two compare equal.
            /// </summary>
            ACCEPTED = 9003, ALREADY_ACTIVE = 9004, ALREADY_CANCELLED = 9005, ALREADY_TRIGGERED = 9006, AMENDED = 9007, AP_ACCEPTED = 9008, AP_AMENDED = 9009, AP_REJECTED = 9010,
            AR_REJECTED = 9011, BATCH_ORDER_CANCEL = 9012, BSE_EQUITY_PLACEMENT_REJECTED = 9013, CANCELED = 9014, DELETED = 9015, EXCHANGE_REJECTED = 9016, EXECUTED = 9017, ExchangeOrderCancelConfAwaited = 9018,
            ExchangeOrderCancelled = 9019, ExchangeOrderEntryConfAwaited = 9020, ExchangeOrderModifyConfAwaited = 9021, ExchangePendingAck = 9022, ExchangePendingCancellation = 9023, ExchangePendingModification = 9024, ExchangeRejected = EXCHANGE_REJECTED, ExchangeTriggerPending = 9025,
            FREEZE_REJECTED = 9026, FREEZE_TO_CONTROL = 9027, MOD_REJECTED = 9028, ORDER_CANCEL_CONFIRMATION = 9029, ORDER_CANCEL_LEG1 = 9030, ORDER_CANCEL_REJECTED = 9031, ORDER_CONFIRMATION = 9032, ORDER_CONFIRMATION_LEG1 = 9033,
            ORDER_ERROR = 9034, ORDER_MOD_CONFIRMATION = 9035, ORDER_MOD_REJECTED = 9036, ORDER_REJECTED = 9037, Open = 9038, OrderiCEROrderEntryConfAwaited = 9039, PART_CANCELED = 9040, PART_DELETED = 9041,
            PART_TRADED = 9042, PRICE_CONFIRMATION = 9043, Part_EXECUTED = 9044, REJECTED = 9045, STOP_LOSS_TRIGGERED = 9046, TRADED = 9047, TRADE_CONFIRMATION = 9048, iCERExchangeOrderCancelConfAwaited = 9049,
            iCERExchangeOrderCancelConfirmed = 9050, iCERExchangeOrderModifyConfAwaited = 9051, iCEROrderEntryConfirmed = 9052
        }
        /// <summary>
        /// Cash = 1, Future = 2, Option = 3.
        /// </summary>
        public enum FOTurnOverUpdation
        {
            Cash = 1,
            Future,
            Option
        }
        /// <summary>
        /// Cash = 1 through PE = 4 by step. CallOption, Future and PutOption are the distinct
        /// values 5, 6 and 7, not aliases, so CE and CallOption do not compare equal.
        /// </summary>
        public enum FutureOptions
        {
            Cash = 1,
            FUT,
            CE,
            PE,
            CallOption = 5, Future = 6, PutOption = 7
        }
        /// <summary>
        /// LineType = 0 through RetTime = 11 by position.
        /// </summary>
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
        /// Values are pinned out of declaration order: ReqId = 3, ResponseStatus = 8, UniqueID = 9,
        /// Message = 10. GraphKey and ToolKey follow Message implicitly as 11 and 12.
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
        /// <summary>
        /// News = 1 through UpcomingIPO = 14 by step. The explicit values continue from
        /// Announcement = 15 to WeekLow = 28, giving an unbroken 1 to 28.
        /// </summary>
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
            UpcomingIPO,
            Announcement = 15, BoardMeeting = 16, Bonus = 17, DayHigh = 18, DayLow = 19, Dividend = 20, Iceberg = 21, MonthHigh = 22,
            MonthLow = 23, Results = 24, Sweeping = 25, VolumeShocker = 26, WeekHigh = 27, WeekLow = 28
        }
        /// <summary>
        /// ConditionCode = 8 through TargetPrice = 22 by step.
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
        /// <summary>
        /// Matches HeckylBrokerageReportStruct for ConditionCode to Action (8 to 15) and then
        /// diverges: CompanyName is 16 here, the value that BrokerageName has there.
        /// </summary>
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
        /// <summary>
        /// Target1Achieved = 0 is the default. Open is 5.
        /// </summary>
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
        /// SessionId = 1 through MRPT = 11. The first three values match Header's SessionId,
        /// Transcode and RequestId numbers.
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
        /// <summary>
        /// CustomerID = 0 through ErrorMessage = 9 by position.
        /// </summary>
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
        /// <summary>
        /// NoDraw = 0, so a default value reads as NoDraw.
        /// </summary>
        public enum ATCDivergencePattern
        {
            NoDraw,
            PaintMeBar,
            ConnectLine,
            ConnectLineAll,
            TrendMarker
        }
        /// <summary>
        /// FeedServerPrimConn = 0, then the remaining members follow by position up to Signin = 7.
        /// </summary>
        public enum FeedRequest
        {
            FeedServerPrimConn,
            FeedServerPrimReq,
            FeedServerSeconReq,
            Connect, MARKET_DEPTH_SUBSCRIBE_UNSUBSCRIBE, MarketResumeFeed, REQUEST_SNAPSHOT, Signin
        }
    }
}
