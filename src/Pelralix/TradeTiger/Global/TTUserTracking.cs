using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Trace IDs, kept apart from TTModules. Values must stay unique: C# allows two members with
    /// the same number, and such members could not be told apart.
    /// </summary>
    public enum TTUserTracking
    {
        #region Session
        /// <summary>
        /// Collect Session Trace
        /// This will capture date, time of event and client details
        /// Event Name :: MarketWatch, OptionChain and etc.
        /// </summary>
        Session = 10001,
        #endregion

        #region Layout
        /// <summary>
        /// Capture Layout Trace
        /// This id will capture with each event 
        /// </summary>
        Layout = 10002,
        #endregion

        #region MarketWatch
        /// <summary>
        /// Capture TradeTiger MarketWatch trace.
        /// </summary>
        MarketWatch = 10201,

        /// <summary>
        /// Count when we export or Snap MarketWatch data to Excel
        /// </summary>
        Snapt2Excel = 10202,

        /// <summary>
        /// Count the no. of scrip in marketwatch
        /// </summary>
        MarketWatch_Scrips = 10203,

        /// <summary>
        /// Import of a scrip list into the market watch, next to the other MarketWatch IDs.
        /// </summary>
        ScripList = 10204,
        #endregion MarketWatch

        #region ActionWatch
        /// <summary>
        /// Capture TradeTiger ActionWatch trace.
        /// </summary>
        ActionWatch = 10301,

        /// <summary>
        /// Capture ActionWatch Data to help business
        /// To improve Business to captures alerts, scrips, exchanges, columns, dates
        /// </summary>
        ActionWatchData = 10302,
        #endregion ActionWatch

        #region TickQuery
        /// <summary>
        /// Capture Tick Query trace.
        /// </summary>
        TickQuery = 10311,

        /// <summary>
        /// Capture Tick Query Data to help business
        /// To improve Business to captures scrip, exchanges, instrument type, date and time range
        /// </summary>
        TickQuery_Data = 10312,
        #endregion TickQuery

        #region OptionCalc
        /// <summary>
        /// Capture Option Calc trace.
        /// </summary>
        OptionCalc = 10321,

        /// <summary>
        /// Capture Option Data to help business
        /// To improve Business to captures Parameter Column Checked
        /// </summary>
        OptionCalcData = 10322,
        #endregion OptionCalc

        #region SpanCalc
        /// <summary>
        /// Capture Span Calc trace.
        /// </summary>
        SpanCalc = 10331,

        /// <summary>
        /// Capture Span Data to help business
        /// To improve Business to captures Different strategy, user input details
        /// </summary>
        SpanCalcData = 10332,
        #endregion SpanCalc

        #region FeelItSayIt
        /// <summary>
        /// Capture Feel It Say It trace.
        /// </summary>
        FeelItSayIt = 10341,

        /// <summary>
        /// Capture Feel It Say It trace.
        /// </summary>
        FISI_Tell_a_Friend = 10342,
        #endregion FeelItSayIt

        #region PriceAlert
        /// <summary>
        /// Capture Price Alert trace.
        /// </summary>
        PriceAlert = 10351,

        /// <summary>
        /// Capture Price Alert Data to help business
        /// </summary>
        PriceAlertData = 10352,
        #endregion PriceAlert
        
        #region Market Summary
        /// <summary>
        /// Capture Market Summary trace.
        /// </summary>
        MarketSummary = 10361,

        /// <summary>
        /// Capture Market Summary Basic Details to help business
        /// </summary>
        MarketSummary_Basic = 10362,

        /// <summary>
        /// Capture Market Summary Advanced Details to help business
        /// </summary>
        MarketSummary_Advanced = 10363,
        #endregion Market Summary

        #region Market Depth
        /// <summary>
        /// Capture Market depth trace.
        /// </summary>
        MarketDepth = 10371,

        /// <summary>
        /// Capture Market depth Data to help business
        /// </summary>
        MarketDepth_Data = 10372,
        #endregion Market Depth

        #region Scrip Master
        /// <summary>
        /// Capture ScripMaster trace.
        /// </summary>
        ScripMaster = 10381,

        /// <summary>
        /// Capture ScripMaster Data to help business
        /// </summary>
        ScripMasterData = 10382,
        #endregion Scrip Master

        #region Extras

        /// <summary>
        /// Capture Extra Tools, What they are accessing recently and else where before come back to marketwatch
        /// </summary>
        Tools = 10391,

        /// <summary>
        /// Sits in the Extras group beside Tools.
        /// </summary>
        PacketSize = 10392,
        #endregion Extras

        #region Scanner

        /// <summary>
        /// Capture Scanner trace.
        /// </summary>
        Scanner = 10401,

        /// <summary>
        /// Capture Scanner Data data to help business
        /// </summary>
        Scanner_Data = 10402,
        #endregion Scanner
        
        #region CHART

        /// <summary>
        /// Chart Window opening 
        /// This id will capture with each event 
        /// </summary>
        ChartOpen=10801,

        /// <summary>
        ///  Window opening 
        /// This id will capture with each event 
        /// </summary>
        StudyOpen = 10802,

        /// <summary>
        /// Tool Added
        /// This id will capture with each event 
        /// </summary>
        ToolAdded =10803,

        /// <summary>
        /// Window opening
        /// </summary>
        DataListingOpen=10804,

        /// <summary>
        /// Chart IDs run from 10801 in step, apart from 10844, which is unused, and later entries
        /// that carry higher numbers.
        /// </summary>
        ModifyStudyOpen=10805,

        RemoveStudyOpen=10806,

        ChangeScrip = 10807,

        ChangeInterval=10808,

        SaveChart=10809,

        LoadChart=10810,

        SaveTemplate=10811,

        LoadTemplate=10812,

        SaveLayout=10813,

        LoadLayout=10814,

        SaveImage=10815,

        /// <summary>
        /// Uses 10855 while its neighbours run on from 10815; LoadLoacalData carries on at 10816.
        /// </summary>
        SaveDataToFile=10855,

        LoadLoacalData=10816,

        DataListingExportToExcel=10817,

        AddStudyData=10818,

        ModifyStudyData=10819,

        RemoveStudyData=10820,

        ToolData=10821,

        ToolDelete = 10822,

        /// <summary>
        /// No ID is given to 10844, between GraphSettingMouse_Pointer and SetAlertType.
        /// </summary>
        SetAlert=10823,
        GraphSettingGeneral=10824,
        GraphSettingFibonacciExt=10825,
        GraphSettingHorizontalLine=10826,
        GraphSettingVerticalLine=10827,
        GraphSettingTrendline=10828,
        GraphSettingFreeLine=10829,
        GraphSettingRetracement=10830,
        GraphSettingSymbol=10831,
        GraphSettingText=10832,
        GraphSettingPivotLevels=10833,
        GraphSettingPreviousCloseLine=10834,
        GraphSettingTickAverageLine=10835,
        GraphSettingDemandZone=10836,
        GraphSettingSupplyZone=10837,
        GraphSettingEntryLine=10838,
        /// <summary>
        /// "Grpah" is the spelling used; keep it wherever the name is matched.
        /// </summary>
        GrpahSettingTargetLine=10839,
        GraphSettingStoplossLine=10840,       
        GraphSettingDataListing=10841,
        GraphSettingDaySeparator=10842,
        GraphSettingMouse_Pointer = 10843,
        SetAlertType = 10845,
        ModifyAlertType = 10846,
        DeleteAlertType = 10847,
        DeleteAllAlertType = 10848,
        DeleteIntervalALertType = 10849,
        TriggerAlertType = 10850,
        TriggerInfoAlertType = 10851,
        AlertToGraph = 10852,
        ChartData = 10853,
        GraphicalView = 10854,

        #endregion CHART

        #region RESEARCH

        /// <summary>
        /// Research Window opening
        /// </summary>
        Research=10501,

        /// <summary>
        /// Research Windows data
        /// </summary>
        Research_Data=10502,

        /// <summary>
        /// Research Report
        /// </summary>
        Research_Report=10503,

        #endregion RESEARCH

        #region Ignite

        /// <summary>
        /// Ignite Window opening
        /// </summary>
        Ignite=10601,

        /// <summary>
        /// Ignite Windows data
        /// </summary>
        Ignite_Data=10602,

        #endregion Ignite

        #region ATC
        /// <summary>
        /// ATC trace IDs follow straight after Ignite's 10601 and 10602, within the same hundred.
        /// </summary>
        ATC = 10603,
        ATCSettingsData = 10604,
        ATCWatchData = 10605,
        ATCMyActivityData = 10606,
        #endregion ATC

        #region ADMIN_REPORTS

        /// <summary>
        /// Admin Window opening
        /// </summary>

       AdminReport=10250,

       /// <summary>
       /// Report Open
       /// </summary>
       ReportOpen=10270,

       /// <summary>
       /// Report Data
       /// </summary>
       ReportData=10271,

       /// <summary>
       /// New Report
       /// </summary>
       NewReport=10272,



        #endregion ADMIN_REPORTS


        #region BULK_ORDERS

        /// <summary>
        /// Bulk Order Window opening
        /// </summary>
        BulkOrder=10650,

        /// <summary>
        /// Bulk Order Window data
        /// </summary>
        BulkOrderData=10651,

        #endregion BULK_ORDERS


        #region ORDER
        /// <summary>
        /// Order settings is 10756; 10752 to 10755 are not used.
        /// </summary>
        Order = 10750,
        OrderData = 10751,
        OrderSettings = 10756,
        #endregion ORDER

        #region RS
        RS = 10671,
        RS_Data=10672,
        #endregion RS


        /// <summary>
        /// These entries sit outside any region; each number must still differ from every other
        /// value here.
        /// </summary>
        OTADisclaimer = 10673,
        CAanalysis = 10674,

        /// <summary>
        /// 10858 follows ChartBookName 10856 and ChartPage 10857, which come just below it.
        /// </summary>
        GraphsettingPitchFork=10858,

        ChartBookName = 10856,
        ChartPage = 10857,

        /// <summary>
        /// Extends the Market Summary run of 10361 to 10363.
        /// </summary>
        DyMktSummary = 10364,
        DyMktSummaryData = 10365,

        HeatMap = 10366,

        /// <summary>
        /// News IDs start a new 13000 range.
        /// </summary>
        AllNews = 13001,
        FNANews = 13002,
        EarningsNews = 13003,
        CorporateNews = 13004,
        MacroNews = 13005,
        IPONews = 13006,
        SaveGlobalMarketWatch = 10206,
        LoadGlobalMarketWatch = 10207,
        MissingTick = 10367,
        Topbar = 10368,
        AlphaScreen = 10369,
        RibbonMenu = 10370,
        /// <summary>
        /// The 15000 range takes newer tools; LearnSection is 15101.
        /// </summary>
        SnapToExcelWithOrder = 15001,
        AdvanceOptionChain = 15002,
        PortfolioGreekWatch = 15003,
        SheruAmbibrokerBridge = 15004,
        StatergyMarketWatch = 15005,
        OAlertOrders = 15006,
        LearnSection = 15101,
        SmartSearch = 15007,
        StockViewDashBoard = 16001,
        StockViewScripDetail = 16002,
        FileTransfer = 10380,
        MF = 10390,
        OptionChain = 10393,
        OptionSheet = 10394,

        /// <summary>
        /// API has its own 17101.
        /// </summary>
        API = 17101,

        /// <summary>
        /// These reuse the 118xx numbers seen in TTModules, as a separate ID space.
        /// </summary>
        GraphSettingFibFan = 11830,
        GraphSettingFibArc = 11831,
        GraphSettingMeasureTool = 11832,
        GraphSettingFibTime = 11833,
        RohitScanner = 11834,
        GraphSettingRectangleBox = 11835,
        RohitScannerDetail = 11836,

        TradeHunterLevelWatch=11851,
        TradeHunterCallWatch=11852,
        TradeHunterPerformance=11853,

        /// <summary>
        /// EstimatedBrokerage to RangeRadar use 11900 to 11904, which TTModules also gives to API
        /// and its counters.
        /// </summary>
        EstimatedBrokerage = 11900,
        EMFActivatePrevent = 11901,
        SplitOrders = 11902,
        ReversalScanner = 11903,
        RangeRadar = 11904,
        ATC_MyActivity_Data = ATCMyActivityData, ATC_Settings_Data = ATCSettingsData, ATC_Watch_Data = ATCWatchData, ActionWatch_Data = ActionWatchData, Alerts_Order = 17102, AmibrokerSheruPlugin = 17103, BrokerageCalculator = 17104, BulkOrderStopEMF = 17105,
        BulkOrder_Data = BulkOrderData, DyMarketSummary = 17106, ExclusiveScanner = 17107, ExclusiveScannerDetail = 17108, Global_NewTopBarClicked = 17109, InstructionSize = 17110, Log_ChartOpen = 17111, Log_DyMarketSummaryData = 17112,
        Log_ScripMaster = 17113, LoginSession = 17114, MFPlace_Order = 17115, MarketSummary_Advance = 17116, News_Calendar = 17117, News_Economy_Indicators = 17118, News_RBI = 17119, News_RSS_Feed = 17120,
        News_Report = 17121, News_Results = 17122, Normal_Order_Entry = 17123, OpenAPI = 17124, OptionCalc_Data = OptionCalcData, OrderNotPossible = 17125, Order_Data = OrderData, Order_Open = 17126,
        PriceAlert_Data = PriceAlertData, RSData = RS_Data, RSOpen = 17127, Research_Charts = 17128, Research_Charts_Data = 17129, Research_Charts_Trading = 17130, Research_Report_Fundamental = 17131, Research_Report_Others = 17132,
        Research_Report_POA = 17133, Research_Report_Regulatory = 17134, Research_Reports = 17135, Research_ReportsNDealSlips = 17136, Research_Reports_Data = 17137, SMARTSEARCH_COMMAND = 17138, SmartOrderSearch = 17139, SmartSearchDetail = 17140,
        SnapToExcel = 17141, SnapToExcelEvent = 17142, SpanCalc_Data = SpanCalcData, SplitOrder = 17143, StopEMFActivate = 17144, StrategySetting = 17145, TRADEHUNTERBACKTEST = 17146, TRADEHUNTERCALLWATCH = TradeHunterCallWatch,
        TRADEHUNTERFORWRAD = 17147, TRADEHUNTERLEVELWATCH = TradeHunterLevelWatch, TRADEHUNTERPERFORMANCEWATCH = 17148, TellAFriend = 17149
    }
}
