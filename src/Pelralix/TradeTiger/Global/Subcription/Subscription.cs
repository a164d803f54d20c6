/*
 * Three module and product enums: ModuleID numbers modules, ModuleType is a bit-flag set of module
 * categories, and ProductType is a plain single-choice level.
 */
using System;

namespace Pelralix.TradeTiger.Global.Subcription
{
    /// <summary>
    /// Values run 1 to 76 with no gaps; 0 is unused, so a default ModuleID matches no member.
    /// </summary>
    public enum ModuleID
    {
        ActionWatch = 1,
        AdvMarketSummary = 2,
        AddScrip = 3,
        AdminReport = 4,
        AWL = 5,
        BulkOrder = 6,
        Chart = 7,
        ExchangeIndices = 8,
        HotList = 9,
        Indices = 10,
        Login = 11,
        MarketDepth = 12,
        MarketSummary = 13,
        MarketWatch = 14,
        StrategyMarketWatch = 15,
        MenuContainer = 16,
        MFAddScrip = 17,
        MFMarketWatch = 18,
        MFOrder = 19,
        MFOrderReport = 20,
        OptionCalculator = 21,
        OptionStationAnalysis = 22,
        Order = 23,
        OrderReport = 24,
        PriceAlert = 25,
        PingUtility = 26,
        ResearchMessage = 27,
        Scanner = 28,
        ScripMasterDownloader = 29,
        SpanCalculator = 30,
        Graph = 31,
        GraphStudies = 32,
        Ticker = 33,
        TickQuery = 34,
        ReportCash = 35,
        ReportCommodity = 36,
        ReportFNO = 37,
        ReportMF = 38,
        UserSettings = 39,
        VersionDownloader = 40,
        Research = 41,
        General=42,
        Messenger=43,
        TTAPI =44,
        OptionChain = 45,
        RelativeStrength = 46,
        TradeCalculator=47,  
        PortFolioGreeksWatch=48,
        AdvanceOptionChain=49,
        Ignite = 50,
        Strategy = 51,
        Snap2Excel=52,
        OneClickAdv= 53,
        OneClickBasic=54,
        OTA = 55,
        StatergyWatch=56,
        TradePlan=57,
        AlerttoTrade=58,
        XLTOptions=59,
        SupplyDemandIndicator=60,
        AdvancedIndicators=61,
        ATC = 62,
        SnapToExcelWithOrder=63,
        AdvanceWatchList=64,
        ChartSaveDatatoFile=65,
        ChartDays = 66,
        TradeHunter=67,
        /// <summary>
        /// CHART is an alias of Chart, so both names share value 7 and converting 7 to text may
        /// return either.
        /// </summary>
        ADVANCE_TRADER = 68, CHART = Chart, ChartBasicHistoryDays = 69, Charts_SaveToExcel = 70, DataAnalysis = 71, GUERILLA_TRADER = 72, STSCAN = 73, Shareplus = 74,
        StockWatch = 75, before_market_time = 76

    }

    /// <summary>
    /// Each member is a distinct bit, so values combine with bitwise OR: Basic | AddOn is 5, and 5
    /// &amp; Advance is 0, so Advance is absent.
    /// </summary>
    [Flags]
    public enum ModuleType
    {
        None = 0,
        Basic = 1,
        Advance = 2,
        AddOn = 4,
        Ignite = 8,
        OTA=16
    }

    /// <summary>
    /// Not marked Flags: Ultimate 3 is its own level, not Basic combined with Advance.
    /// </summary>
    public enum ProductType
    {
        None = 0,
        Basic = 1,
        Advance = 2,
        Ultimate = 3
    }
}
