/*
 * Numeric IDs for application features, most tagged with a TTModule attribute that sets a
 * ModuleLevel. Each feature block starts on a round hundred from 10000, and its sub-items count up
 * from that base. Every value is written out, so member order never changes a number. The final
 * run holds more IDs from 12612 to 12659, without attributes, plus three aliases.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// All attributes shown set Level to ModuleLevel.Level1, and only TT_Layout and Marketwatch
    /// also set Description. Some names differ only in case yet hold different values, e.g.
    /// Marketwatch (10100) and MarketWatch (12627), and Ignite (12000) and IGNITE (12620), so a
    /// case-insensitive lookup can land on the wrong one.
    /// </summary>
    public enum TTModules
    {
        #region NG Ticket

        /// <summary>
        /// NG Ticket - TradeTiger Layout Usage
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1, Description = "To Captures TradeTiger Layout Usage")]
        TT_Layout = 10000,

        #endregion

        #region MarketWatch
        /// <summary>
        /// ID to capture TradeTiger MarketWatch Useage
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1, Description = "TradeTiger MarketWatch")]
        Marketwatch = 10100,

        /// <summary>
        /// Count when we Snap to Excel
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Snap_To_Excel = 10101,

        /// <summary>
        /// Count when we export to Excel
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Export_Excel = 10102,

        /// <summary>
        /// Count the no. of scrip in marketwatch
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Scrip_Count_N_Details = 10103,

        /// <summary>
        /// Count the usage of Columns
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Column_Count_N_Details = 10104,

        /// <summary>
        /// Unsaved MarketWatch
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        UnSaved_Marketwatch = 10105,

        /// <summary>
        /// Import CSV
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        ScripList_Import_CSV = 10106,

        #endregion

        #region Option Chain
        /// <summary>
        /// Option_Chain (10200) differs from OPTION_CHAIN (12628) in the final run; they are not
        /// aliases.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Option_Chain = 10200,
        #endregion

        #region All  Indices

        /// <summary>
        /// ID to capture All Indices Useage
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        All_Indices = 10300,
        #endregion

        #region World Indices
        /// <summary>
        /// Single-member blocks like this one sit at their block base with no sub-items.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        World_Indices = 10400,
        #endregion

        #region MarketDepth
        [TTModule(Level = ModuleLevel.Level1)]
        MarketDepth = 10500,
        #endregion

        #region Reports
        /// <summary>
        /// Example of the block layout: Reports is 10600, and Order through Dynamic_Report count on
        /// from 10601 to 10608.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Reports = 10600,

        [TTModule(Level = ModuleLevel.Level1)]
        Order = 10601,

        [TTModule(Level = ModuleLevel.Level1)]
        DPSR = 10602,

        [TTModule(Level = ModuleLevel.Level1)]
        Net_Position = 10603,

        [TTModule(Level = ModuleLevel.Level1)]
        Limit_Statement = 10604,

        [TTModule(Level = ModuleLevel.Level1)]
        Turn_Over = 10605,

        [TTModule(Level = ModuleLevel.Level1)]
        Utilize_Margin = 10606,

        [TTModule(Level = ModuleLevel.Level1)]
        Cash_Obligation = 10607,

        [TTModule(Level = ModuleLevel.Level1)]
        Dynamic_Report = 10608,
        #endregion

        #region Bulk Order
        /// <summary>
        /// Bulk_Order (10700) is a different member from BULKORDER and BulkOrder (both 12613) in
        /// the final run.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Bulk_Order = 10700,
        #endregion

        #region One Click Filter
        [TTModule(Level = ModuleLevel.Level1)]
        One_Click_Filter = 10800,
        #endregion

        #region Market Summary
        [TTModule(Level = ModuleLevel.Level1)]
        Market_Summary = 10900,
        #endregion

        #region Action Watch
        [TTModule(Level = ModuleLevel.Level1)]
        Action_Watch = 11000,
        #endregion

        #region Tick Query
        [TTModule(Level = ModuleLevel.Level1)]
        Tick_Query = 11100,
        #endregion

        #region Price Alert
        [TTModule(Level = ModuleLevel.Level1)]
        Price_Alert = 11200,
        #endregion

        #region Span Calculator
        [TTModule(Level = ModuleLevel.Level1)]
        Span_Calculator = 11300,
        #endregion

        #region Option Calulator
        [TTModule(Level = ModuleLevel.Level1)]
        Option_Calculator = 11400,
        #endregion

        #region Ticker
        [TTModule(Level = ModuleLevel.Level1)]
        Ticker = 11500,
        #endregion

        #region Research
        /// <summary>
        /// Research is the base at 11600, with sub-items 11601 to 11610; RESEARCH (12632) and
        /// ResearchData (12634) are separate values.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Research = 11600,

        [TTModule(Level = ModuleLevel.Level1)]
        Todays_Calls_N_Updates = 11601,

        [TTModule(Level = ModuleLevel.Level1)]
        Call_Watch = 11602,

        [TTModule(Level = ModuleLevel.Level1)]
        Strategy_Watch = 11603,

        [TTModule(Level = ModuleLevel.Level1)]
        Commodity_Call_Watch = 11604,

        [TTModule(Level = ModuleLevel.Level1)]
        Stock_Ideas = 11605,

        [TTModule(Level = ModuleLevel.Level1)]
        Top_Picks = 11606,

        [TTModule(Level = ModuleLevel.Level1)]
        Call_Performance = 11607,

        [TTModule(Level = ModuleLevel.Level1)]
        Todays_Calls_N_Updates_Statement = 11608,

        [TTModule(Level = ModuleLevel.Level1)]
        CurrencyTechnical = 11609,

        [TTModule(Level = ModuleLevel.Level1)]
        CurrencyFundamental = 11610,
        #endregion

        #region Themes & Language
        [TTModule(Level = ModuleLevel.Level1)]
        Themes_N_Language = 11700,
        #endregion

        #region Chart
        /// <summary>
        /// Chart block: base 11800, sub-items 11801 to 11804.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Chart = 11800,

        [TTModule(Level = ModuleLevel.Level1)]
        Chart_Opening = 11801,

        [TTModule(Level = ModuleLevel.Level1)]
        Study_Addition = 11802,

        [TTModule(Level = ModuleLevel.Level1)]
        Tool_Addition = 11803,//Free-Line, Retracement, Symbol, Text

        [TTModule(Level = ModuleLevel.Level1)]
        Intraday_Days_Count = 11804,//Number of days chart running accessed in intraday (1 Min to 99 Minutes)

        #endregion

        #region API
        /// <summary>
        /// API block: base 11900, counters 11901 to 11907.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        API = 11900,

        [TTModule(Level = ModuleLevel.Level1)]
        Connection_Count = 11901,

        [TTModule(Level = ModuleLevel.Level1)]
        Abrubt_Disconneciton_Count = 11902,

        [TTModule(Level = ModuleLevel.Level1)]
        Feed_Request_Count = 11903,

        [TTModule(Level = ModuleLevel.Level1)]
        Report_Reqeust_Count = 11904,

        [TTModule(Level = ModuleLevel.Level1)]
        Orders_Count = 11905,

        [TTModule(Level = ModuleLevel.Level1)]
        Chart_Count = 11906,

        [TTModule(Level = ModuleLevel.Level1)]
        Market_Depth_Count = 11907,
        #endregion

        #region Ignite
        /// <summary>
        /// Ignite block: base 12000, sub-items 12001 to 12005; names here mix capitalisation, and
        /// Ignite_Performance in the final run aliases ignite_performance (12004).
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Ignite = 12000,

        [TTModule(Level = ModuleLevel.Level1)]
        Ignite_call_watch = 12001,

        [TTModule(Level = ModuleLevel.Level1)]
        ignite_hlist_watch = 12002,

        [TTModule(Level = ModuleLevel.Level1)]
        ignite_call_alert = 12003,

        [TTModule(Level = ModuleLevel.Level1)]
        ignite_performance = 12004,

        [TTModule(Level = ModuleLevel.Level1)]
       ignite_Scanner = 12005,
        #endregion

        #region ATC
        /// <summary>
        /// The ATC items use 12050 to 12052, inside the Ignite hundred rather than a block of their
        /// own.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        atc_Settings = 12050,

        [TTModule(Level = ModuleLevel.Level1)]
        atc_Watch = 12051,

        [TTModule(Level = ModuleLevel.Level1)]
        atc_MyActivity = 12052,
        #endregion

        #region Login-Proxy
        /// <summary>
        /// Login-Proxy block: 12100 to 12102.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Login = 12100,

        [TTModule(Level = ModuleLevel.Level1)]
        Proxy = 12101,

        [TTModule(Level = ModuleLevel.Level1)]
        Auto_Select_Best_Server = 12102,
        #endregion

        #region Support
        /// <summary>
        /// Support block: base 12200, sub-items 12201 to 12203.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Support = 12200,

        [TTModule(Level = ModuleLevel.Level1)]
        Feel_It_Say_It = 12201,

        [TTModule(Level = ModuleLevel.Level1)]
        Tell_a_Friend = 12202,

        [TTModule(Level = ModuleLevel.Level1)]
        Contact_US = 12203,
        #endregion

        #region Links
        /// <summary>
        /// Links block: base 12300, sub-items 12301 to 12312.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Links = 12300,

        [TTModule(Level = ModuleLevel.Level1)]
        Pelralix = 12301,

        [TTModule(Level = ModuleLevel.Level1)]
        Exchanges = 12302,

        [TTModule(Level = ModuleLevel.Level1)]
        Regulator = 12303,

        [TTModule(Level = ModuleLevel.Level1)]
        Updation = 12304,

        [TTModule(Level = ModuleLevel.Level1)]
        Demo = 12305,

        [TTModule(Level = ModuleLevel.Level1)]
        Scrip_Contract_Details = 12306,

        [TTModule(Level = ModuleLevel.Level1)]
        Scrip_Margin = 12307,

        [TTModule(Level = ModuleLevel.Level1)]
        OTA = 12308,

        [TTModule(Level = ModuleLevel.Level1)]
        SK_TV = 12309,

        [TTModule(Level = ModuleLevel.Level1)]
        Portfolio = 12310,

        [TTModule(Level = ModuleLevel.Level1)]
        Pattern_Finder = 12311,

        [TTModule(Level = ModuleLevel.Level1)]
        Ping_Utility = 12312,
        #endregion

        #region User Settings
        /// <summary>
        /// User settings block: 12400 to 12402.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        User_Settings = 12400,

        [TTModule(Level = ModuleLevel.Level1)]
        Shortcut_Keys_Customization = 12401,

        [TTModule(Level = ModuleLevel.Level1)]
        Formatting_Marketwatch = 12402,
        #endregion

        #region Extra
        /// <summary>
        /// The Extra block starts at 12501; no member holds 12500.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        Risk_Analyzer = 12501,

        [TTModule(Level = ModuleLevel.Level1)]
        Relative_Strength = 12502,

        [TTModule(Level = ModuleLevel.Level1)]
        Trade_Calculator = 12503,
        #endregion

        #region News & Events
        /// <summary>
        /// News and events block: base 12600, sub-items running to 12611.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        News_Events = 12600,

        [TTModule(Level = ModuleLevel.Level1)]
        Heckyl_CorpAct = 12601,

        [TTModule(Level = ModuleLevel.Level1)]
        Heckyl_Earning = 12602,

        [TTModule(Level = ModuleLevel.Level1)]
        Heckyl_BrokerRpt = 12603,

        [TTModule(Level = ModuleLevel.Level1)]
        Heckyl_UpComingEvent = 12604,

        [TTModule(Level = ModuleLevel.Level1)]
        ImportantLinks = 12605,

        [TTModule(Level = ModuleLevel.Level1)]
        SmartSearch = 12606,

        [TTModule(Level = ModuleLevel.Level1)]
        DOCF = 12607,

        [TTModule(Level = ModuleLevel.Level1)]
        StockViewDashBoard=12608,

        [TTModule(Level = ModuleLevel.Level1)]
        StockViewScripDetail=12609,

        /// <summary>
        /// RohitScannerOpen (12610) is a different value from ROHITSCANNER and its alias
        /// RohitScanner (12633) in the final run.
        /// </summary>
        [TTModule(Level = ModuleLevel.Level1)]
        RohitScannerOpen = 12610,

        [TTModule(Level = ModuleLevel.Level1)]
        RohitScannerDetail = 12611,

        #endregion,
        /// <summary>
        /// From here the values continue from 12612 after RohitScannerDetail (12611), and none of
        /// these members has a TTModule attribute. BulkOrder, Ignite_Performance and RohitScanner
        /// are aliases that share their targets' values; BulkOrder equals BULKORDER (12613).
        /// </summary>
        AdvanceChartWindow = 12612, BULKORDER = 12613, Basket_Window = 12614, BulkOrder = BULKORDER, BulkOrderComposerControl = 12615, CurrencyFundamentalWatch = 12616, EQUITY_TIMESHARE_CHART = 12617, Excel = 12618,
        Graph = 12619, IGNITE = 12620, IgniteCallsIdeas = 12621, IgniteCallsPerformance = 12622, Ignite_Alert = 12623, Ignite_Performance = ignite_performance, LTP = 12624, MAINWINDOW = 12625,
        MIS = 12626, MarketWatch = 12627, OPTION_CHAIN = 12628, OrderEntry = 12629, OrderThroughOC = 12630, PopCandleStick = 12631, RESEARCH = 12632, ROHITSCANNER = 12633,
        /// <summary>
        /// RohitScanner = ROHITSCANNER is an alias, so the next number, 12636, goes to
        /// SquareOffMaxTrade with no gap.
        /// </summary>
        ResearchData = 12634, RestoreLayout = 12635, RohitScanner = ROHITSCANNER, SquareOffMaxTrade = 12636, StockView = 12637, Stock_Call = 12638, Stock_Call_Details_CFWatch = 12639, Stock_Call_Details_Research_call_watch = 12640,
        Stock_Call_Details_Research_commudity_watch = 12641, Stock_Call_Details_Research_stratergy_watch = 12642, Stock_Call_Details_Today_call_statement = 12643, Stock_Call_Details_Todays_call = 12644, T26 = 12645, T28 = 12646, T35 = 12647, T39 = 12648,
        TTCompanyDetails = 12649, TT_IGNITE_CALL_EXPORT = 12650, TT_IGNITE_CALL_PERFORMANCE_EXPORT = 12651, TT_IgniteHitListReport = 12652, TT_StockIdeaReport = 12653, TopGainerTopLoser = 12654, TradeHunter = 12655, UTSResearch = 12656,
        /// <summary>
        /// eTurnOverHitse (12659) is the highest value; a new member needs a number not yet used,
        /// since every value here is written out.
        /// </summary>
        WatchListModule = 12657, XLT_CALL_RESEARCH = 12658, eTurnOverHitse = 12659

    }
}
