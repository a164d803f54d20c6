/*
 * Declares the enumerations that name smart search parameters, commands, modules and settings,
 * plus the fixed value sets those parameters take, such as exchanges, order kinds, chart options
 * and news or event filters. There is no logic here: each type is a plain enum, and only
 * KeyWordType sets its values, so everywhere else a member's number is its position counted from
 * zero. Several enums attach System.ComponentModel Description attributes whose display text is
 * read through reflection, while ToString still yields the member name. Many names recur across
 * enums with different numbers, so values move between enums by name, not by integer cast.
 */
using System;
using System.ComponentModel;

using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Members have no explicit values, so each equals its position from zero. Blank lines only
    /// group them and numbering runs on across them: New is 1 and NewsType is 14. Inserting or
    /// reordering a member shifts every later value, which changes any stored or cast integer.
    /// </summary>
    public enum SS_Params
    {
        None,                       // No action
        New,                        // Show New Order window
        Blank,                      // Show Blank Order window
        Exchange,                   // Exchanges BC, BF, NC, NF etc.
        ScripName,                  // Share Name
        OrderStatus,                // See order status
        OrderType,                  // Normal, Bracket, BKT_TSL
        BuySellType,                // 1 - Buy, 2 - Sell
        ProductType,                
        MarketWatchItems,           // See Items under Marketwatch
        PredefinedMarketWatchName,  // Name of Predefined Marketwatch
        OptionChainInfo,            // Strike Price & Call Put (Format: 105-115.CE)
        LoadLocalScriplist,         // Load Local Scriplist
        LoadGlobalScriplist,        // Load Global Scriplist

        NewsType,                   // All, OnlyMyStocks, GeneralNews 
        NewsPeriod,                 // Today, 2 Day, 7 Day

        CorporateActionType,        // All, Buyback, Bonus, Dividend, Split, Merger etc.
        CorporateActionInterval,    // Today, 1 Week, 2 Week, 1 Month, 1 Quarter

        EarningsInterval,           // Today, Last Week, Next Week, All Events
        EarningStatus,              // Awaited, Declared, Awaited and Declared

        MacroInterval,              // Todays Events, Next Week Events, Last Week Events
        IPOType,                    // Upcoming, Open Now, New Listings, To Be Listed

        ResearchCall,               // Buy, Sell, Reduce, Hold

        StockIdeaType,

        CallStatus,

        LayouttName,
        PriceDetails,
        HeatmapName,
        HeatmapExch,
        HeatmapDpStocks,
        ScannerName,
        OneClkCondName,
        Docf,
        UserSetting,
        OrderSetting,

        AddScrip,
        SnaptoExcel,
        FAQKeyword,

        /// <summary>
        /// The chart block that runs from here to the end starts at Chart = 38, after the 38
        /// members above it.
        /// </summary>
        Chart,
        GraphDataType,  // Graph, Daily, Intraday, Average
        ChartType,      //Line, Bar, CandleStick, Heiken Ashi, Renko
        DaysMinutesAlias,// Days, Minutes, Custome
        NoOfDays,       // Displayed No of Days
        Interval,       // Days, Weeks, Min
        CustomInterval, // Custom Entered Interval
        ChartOption,    // New, Load, LoadByName, Save, SaveImage, SaveTemplate, LoadTemplate, LoadDailyTempate, LoadInradayTemplate
        ChartLoadByName,// Template, Saved Chart
        ChartLinking,   // Script, Period, Exchange or None
        Indicators,     // All Indicators
        IndicatorsAction,   //Add/ Modify/ Hide/Unhide/ Remove
        ChartBook,
        ChartBookName,
        ChartBookType,

        ChartSetting,
        ChartVolume,
        ChartVolumePlus,
        ChartCursor,
        ChartToolOptions, //ADD/ Hide/ Show/ Remove
        ChartTool,
        ChartShowOption,
        ChartTemplate,
        ChartShowOptionAction,//Show/ Hide
        IsNewChart,
        YearInterval,
        ChartZoom,

        /// <summary>
        /// Appending after ChartSuggestionPanel leaves every existing value unchanged, while adding
        /// a member anywhere earlier renumbers all that follow.
        /// </summary>
        AlertList,
        ChartSuggestionPanel
    }

    /// <summary>
    /// Values run from OPEN = 0 in declaration order, so BUY is 7. Most names are upper case, but
    /// OpenOneClickFilter and AddScrip are not, and Enum.Parse matches names case-sensitively
    /// unless asked to ignore case.
    /// </summary>
    public enum SS_Command
    {
        OPEN,
        BLANK,
        NEW,
        CLOSE,
        CLEAR,
        LOGIN,
        LOGOFF,
        BUY,                    // [ none / param[0] - exchange: BC, BF, NC, NF etc. ] [ param[1] - scrip name ]
        SELL,                   // [ none / param[0] - exchange: BC, BF, NC, NF etc. ] [ param[1] - scrip name ]
        BRACKETBUY,             // [ none / param[0] - exchange: BC, BF, NC, NF etc. ] [ param[1] - scrip name ]
        BRACKETSELL,            // [ none / param[0] - exchange: BC, BF, NC, NF etc. ] [ param[1] - scrip name ]
        IGNITEBUY,              // [ none / param[0] - exchange: BC, BF, NC, NF etc. ] [ param[1] - scrip name ]
        IGNITESELL,             // [ none / param[0] - exchange: BC, BF, NC, NF etc. ] [ param[1] - scrip name ]
        EXIT,
        LOADSCRIPLIST,          // Load Local/ Global Scriplist
        OpenOneClickFilter,     // [param[0] none /all] [param[1] Exchange BC/BF/NC/NF] 
        AddScrip,               // [param[0] New/ Blank] [param[1] Exchange BC/BF/NC/NF] [param[2] Scrip] [param[3] Product Type i.e CNC/NFO/COM/NRML etc] [param[4] Option Type FUT/CE/PE/CEPE] [param[5] Strike Price] [param[6] Expiry Date]

        MARKETDEPTH,            // [ none / param[0] - exchange: BC, BF, NC, NF etc. ] [ param[1] - scrip name ]
        LOCKTT,
        UNLOCKTT,

        CHART,                  // Activate Chart Window
        GRAPH,                  // [ param[0] - Graph/Daily/Intraday ] [ param[1] - exchange: BC, BF, NC, NF etc. ] [ param[1] - scrip name ]
        CHARTTYPE,              // [ none / param[0] - Line/Bar/CandleStick etc.]
        LINECHART,
        BARCHART,
        CANDLECHART,
        HEIKINASHI,
        RENKO,
        ADDSTUDY,               // [param[0] none/Indicators] [param[1] none/action(i.e Add/Modify/Hide/Unhide/Remove)]
        MODIFYSTUDY,
        HIDESTUDY,
        UNHIDESTUDY,
        REMOVESTUDY,
        SAVECHART,
        LOADCHART,
        SAVECHARTIMAGE,
        SAVETEMPLATE,
        LOADTEMPLATE,
        SAVECHARTDATA,
        INTERVAL,               // [param[0] none/ no of days] [param[1] none/ 0-Days/ 1-Weeks/ 2-Min or Custom Interval]
        CHARTLINK,              // [param[0] none/ none / scrip /period / exchange ]
        /// <summary>
        /// These four share names with SS_ChartLink but not its order (SCRIPLINK is last here and 1
        /// there), so convert between the two by name, never by integer cast.
        /// </summary>
        NONELINK,
        EXCHANGELINK,
        PERIODLINK,
        SCRIPLINK,
        /// <summary>
        /// The same names exist in SS_ChartVolume and SS_ChartVolumePlus with values 0 and 1 there,
        /// so only a name-based conversion gives the matching member.
        /// </summary>
        SHOWVOLUME,
        HIDEVOLUME,
        SHOWVOLUMEPLUS,
        HIDEVOLUMEPLUS,
        CROSSHAIR,
        TRACKERBALL,
        CHARTTOOL,              // [none/ Tool / Hide / Remove]
        /// <summary>
        /// SS_ChartToolOptions orders these add, hide, show, remove, while here REMOVETOOL comes
        /// before SHOWTOOL, so their positions do not line up either.
        /// </summary>
        HIDETOOL,
        REMOVETOOL,
        SHOWTOOL,
        REMOVEALLTOOL,
        DATALIST,
        DATAWINDOW,
        /// <summary>
        /// The matching SS_ChartShowOptions members drop the PREVIOUS prefix (CLOSELINE, OPENLINE
        /// and so on), so a conversion by name has to strip or add it.
        /// </summary>
        PREVIOUSCLOSELINE,
        PREVIOUSOPENLINE,
        PREVIOUSLOWLINE,
        PREVIOUSHIGHLINE,
        TICKAVGLINE,
        BIDASKPANEL,
        CHANGESCRIP,            //[param[0] none/ true/false]
        NEWCHART,
        CHARTBOOK,              //[param[0] none/New, Load, Save] [param[1] none/chartbookname(i	.e bookname)] [param[2] none/chartbooktype(i.e bookname)]
        DATERANGEZOOM,
        ZOOM,
        ZOOMRESET,

        /// <summary>
        /// One member per indicator study, separate from the generic ADDSTUDY to REMOVESTUDY
        /// actions. Adding a study inside this block renumbers every member after it, down to the
        /// settings commands.
        /// </summary>
        ADVSTUDY,
        ADXSTUDY,
        AGOSTUDY,
        AVERAGESTUDY,
        BOLLINGERBANDSTUDY,
        BASINGCANDLESTUDY,
        CCISTUDY,
        CMOSTUDY,
        DATRSTUDY,
        DOUBLEAVERAGESTUDY,
        EASEOFMOVEMENTSTUDY,
        GANHILOSTUDY,
        HLMKRSTUDY,
        ICHIMOKUSTUDY,
        KELTENERCHANNELSTUDY,
        KNOWSURETHINGSTUDY,
        MACDSTUDY,
        MACDHISTOGRAMSTUDY,
        MONEYFLOWINDEXSTUDY,
        ONBALANCEVOLUMESTUDY,
        PIVOTSTUDY,
        PRICERELATIVESTUDY,
        PARABOLICSARSTUDY,
        PRICEVOLUMETRENDSTUDY,
        RATEOFCHANGESTUDY,
        RELATIVESTRENGTHINDEXSTUDY,
        SUPERTRENDSTUDY,
        STOCHASTICSSTUDY,
        TZSSTUDY,
        PROFESSIONALOPTIONSTRADERIVGAUGE,
        XLTZONEANALYSISSTUDY,
        PEBANDSTUDY,
        EXHAUSTIONCANDLESTUDY,

        /// <summary>
        /// Many of these names reappear in SS_Setting in another form, such as TRENDLINESETTING
        /// here and CHARTTRENDLINE there, so neither names nor integers map straight across.
        /// </summary>
        CHARTSETTING,
        CHARTDATASETTING,
        CHARTTOOLBARSETTING,
        FIBONACCIEXTENSIONSETTING,
        HORIZONTALLINESETTING,
        TRENDLINESETTING,
        TEXTSETTING,
        FREELINESETTING,
        SYMBOLSETTING,
        RETRACEMENTSETTING,
        VERTICALLINESETTING,
        PIVOTLEVELSETTING,
        PITCHFORKSETTING,
        ENTRYLINESETTING,
        TARGETLINESETTING,
        STOPLOSSLINESETTING,
        PENCILSETTING,
        IGNITETOOLSETTING,
        DEMANDZONESETTING,
        SUPPLYZONESETTING,
        TICKAVERAGELINESETTING,
        PREVIOUSCLOSELINESETTING,
        PREVIOUSOPENLINESETTING,
        PREVIOUSHIGHLINESETTING,
        PREVIOUSLOWLINESETTING,
        DATALISTSETTING,
        DAYSEPARATORSETTING,
        MOUSEPOINTERSETTING,
        ALERTTOTRADESETTING,
        CHARTBOOKSETTING,

        /// <summary>
        /// Singular and plural forms such as USERSETTING and USERSETTINGS are separate members with
        /// separate values, so a switch case or equality test on one never matches the other.
        /// </summary>
        GENERALSETTING,
        USERSETTING,
        USERSETTINGS,
        GENERALSETTINGS,
        RESEARCHSETTING,
        RESEARCHSETTINGS,
        IGNITESETTING,
        IGNITESETTINGS,     // Ignite Setting
        RESEARCHLEGENDSSETTING, // Research legend
        LAYOUTCOLORSETTING,     // Layouts
        MARKETWATCHSETTING,     // MarketWatch
        MARKETWATCHSETTINGS,    // MarketWatch
        ADMINSETTING,       // Admin Setting
        ADMINSETTINGS,      // Admin Settings
        SHORTCUTSETTING,    // shortcut Settings
        SHORTCUTSETTINGS,   // Short Setting
        NEWSANDEVENTSETTINGS,//News And Event Setting
        NEWSANDEVENTSETTING,
        ORDERSETTING,
        ORDERSETTINGS,
        EQUITYORDERSETTING,
        EQUITYORDERSETTINGS,
        FUTUREORDERSETTING,
        FUTUREORDERSETTINGS,
        OPTIONORDERSETTING,
        OPTIONORDERSETTINGS,
        CURRENCYFUTUREORDERSETTING,
        CURRENCYFUTUREORDERSETTINGS,
        CURRENCYOPTIONORDERSETTING,
        CURRENCYOPTIONORDERSETTINGS,
		INCREMENTALVALUESETTINGS,
        INCREMENTALVALUESETTING,
    }
    
    /// <summary>
    /// None is 0 and so the default for an unset field or a new array element. The exchange codes
    /// follow from NC = 1 to NX = 8.
    /// </summary>
    public enum SS_Exchange
    {
        None,
        NC,
        BC,
        NF,
        BF,
        RN,
        RM,
        MX,
        NX
    }

    /// <summary>
    /// NONE is 0, the default. OPEN and CLOSE are 1 and 2 here but 0 and 3 in SS_Command, so
    /// convert by name.
    /// </summary>
    public enum SS_Status
    {
        NONE,
        OPEN,
        CLOSE
    }
    /// <summary>
    /// There is no none member, so the default is today (0). ToString gives the camel-case name,
    /// for example lastOneQTR.
    /// </summary>
    public enum SS_CorporateActionsInterval
    {
        today,
        lastWeek,
        nextWeek,
        lastOneMonth,
        lastOneQTR
    }

    /// <summary>
    /// Display labels come from the Description attributes, read through reflection. ToString
    /// returns the member name, so ALL prints as ALL while its label is ALL ACTIONS.
    /// </summary>
    public enum SS_CorporateActionsType
    {
        [Description("NONE")]
        NONE,
        [Description("ALL ACTIONS")]
        ALL,
        [Description("BONUS")]
        BONUS,
        [Description("DIVIDEND")]
        DIVIDEND,
        [Description("INTERIM DIVIDEND")]
        INTERIMDIVIDEND,
        [Description("CONSOLIDATION")]
        CONSOLIDATION,
        [Description("RIGHTS ISSUE")]
        RIGHTSISSUE,
        [Description("SPLIT")]
        SPLIT
    }

    /// <summary>
    /// The default is TODAY (0). Labels come only from the attributes: TWODAY carries Last Week
    /// Earnings and SEVENDAY carries Next Week Earnings.
    /// </summary>
    public enum SS_EarningInterval
    {
        [Description("Today Earnings")]
        TODAY,
        [Description("Last Week Earnings")]
        TWODAY,
        [Description("Next Week Earnings")]
        SEVENDAY,
        [Description("All Earnings")]
        ALLDAYS
    }

    /// <summary>
    /// AWAITED is 0 and the default. There are no Description attributes, so a label lookup finds
    /// none and ToString gives the bare name.
    /// </summary>
    public enum SS_EarningStatus
    {
        AWAITED,
        DECLARED,
        AWAITEDANDDECLEARED
    }

    /// <summary>
    /// TODAYSEVENTS is 0 and the default. Labels come from the attributes, not from ToString.
    /// </summary>
    public enum SS_MacroInterval
    {
        [Description("Todays Events")]
        TODAYSEVENTS,
        [Description("Next Week Events")]
        NEXTWEEKEVENTS,
        [Description("Last Week Events")]
        LASTWEEKEVENTS
    }

    /// <summary>
    /// UPCOMINGIPO is 0 and the default. The same four kinds also appear in SS_Modules and
    /// SS_ModuleType, with other spellings and values.
    /// </summary>
    public enum SS_IPOType
    {
        [Description("Upcomming IPOs")]
        UPCOMINGIPO,
        [Description("Open Now")]
        OPENNOWIPO,
        [Description("New Listings")]
        NEWLISTINGIPO,
        [Description("tO Be Listed IPOs")]
        TOBELISTEDIPO
    }

    /// <summary>
    /// Only MYDPSTOCKNEWS and GENERALNEWS carry a Description. A DescriptionAttribute lookup on ALL
    /// or SCRIPS finds none, so label code needs a fallback such as the member name.
    /// </summary>
    public enum SS_NewsType
    {
        ALL,
        [Description("My DP Stocks")]
        MYDPSTOCKNEWS,
        [Description("GENERAL NEWS")]
        GENERALNEWS,
        SCRIPS
    }
    /// <summary>
    /// There is no none member, so the default is today (0).
    /// </summary>
    public enum SS_NewsPeriod
    {
        today,
        twoDay,
        sevenDay
    }


    /// <summary>
    /// BUY is 0 and so the default: an unset value reads as BUY. BUY and SELL also name SS_Command
    /// and SS_Modules members, with other numbers.
    /// </summary>
    public enum SS_ResearchCall
    {
        BUY,
        SELL,
        REDUCE,
        HOLD
    }
    /// <summary>
    /// NONE is 0 and the default. NEW is 3 here but 2 in SS_Command.
    /// </summary>
    public enum SS_StockIdeaType
    {
        NONE,
        ALL,
        BOOKED,
        NEW
    }
    /// <summary>
    /// NONE (0) is the default, and NEAR, NEXT and FAR are 1 to 3.
    /// </summary>
    public enum SS_ExpiryType
    {
        NONE,
        NEAR,
        NEXT,
        FAR,
    }

    /// <summary>
    /// CEPE (4) is a member of its own, not a combination of CE and PE. The enum has no Flags
    /// attribute, and CE | PE is 2 | 3, which is 3, not 4.
    /// </summary>
    public enum SS_OptionType
    {
        NONE,
        FUT,
        CE,
        PE,
        CEPE
    }
   
    /// <summary>
    /// NONE (0) is the default, so an unset money type reads as NONE rather than ITM.
    /// </summary>
    public enum SS_MoneyType
    {
        NONE,
        ITM,
        ATM,
        OTM
    }
    /// <summary>
    /// NONE (0) is the default product type.
    /// </summary>
    public enum SS_ProductType
    {
        NONE,
        INVESTMENT,
        BIGTRADE
    }
    /// <summary>
    /// GRAPH (0) is the default. DAILY and INTRADAY are 1 and 2 here and in SS_ChartTemplateType,
    /// but 3 and 9 in SS_DaysMinutesAlias, so these enums agree only by name.
    /// </summary>
    public enum SS_GraphDataType
    {
        GRAPH,
        DAILY,
        INTRADAY,
        OPENINTEREST,
        AVERAGE,
        MISSINGTICK
    }
    /// <summary>
    /// LINE (0) is the default. The names differ from the SS_Command chart-type commands (CANDLE
    /// against CANDLECHART, RENKOCHART against RENKO), so mapping between them takes an explicit
    /// table.
    /// </summary>
    public enum SS_ChartType
    {
        LINE,
        BAR,
        CANDLE,
        HEIKINASHI,
        RENKOCHART
    }
    /// <summary>
    /// The first three members (0 to 2) are units. From DAILY = 3 on they name periods, through
    /// INTRADAY = 9.
    /// </summary>
    public enum SS_DaysMinutesAlias
    {
        DAYS,
        MINUTES,
        CUSTOME,
        DAILY,
        MONTHLY,
        QUARTERLY,
        WEEKLY,
        HALFYEARLY,
        YEARLY,
        INTRADAY
    }
    public enum SS_ChartLoadOptionByName
    {
        TEMPLATE,
        SAVEDCHART
    }
    /// <summary>
    /// NONELINK 0, SCRIPLINK 1, PERIODLINK 2 and EXCHANGELINK 3, with NONELINK as the default.
    /// </summary>
    public enum SS_ChartLink
    {
        NONELINK,
        SCRIPLINK,
        PERIODLINK,
        EXCHANGELINK
    }
    /// <summary>
    /// This and the next enum are two-member toggles whose default is the show member (0).
    /// </summary>
    public enum SS_ChartVolume
    {
        SHOWVOLUME,
        HIDEVOLUME
    }
    public enum SS_ChartVolumePlus
    {
        SHOWVOLUMEPLUS,
        HIDEVOLUMEPLUS
    }
    /// <summary>
    /// GENERAL (0) is the default. ENTRY2 comes after STOPLOSS, so it is 18 rather than next to
    /// ENTRY at 14.
    /// </summary>
    public enum SS_ChartTool
    {
        GENERAL,
        TRENDLINE,
        RETRACEMENT,
        SYMBOL,
        LETTER,
        VERTICALLINE,
        HORIZONTALLINE,
        LABEL,
        SIGNAL,
        SIGNALCAPTION,
        FIBONACCIEXTENSION,
        FREELINE,
        DEMANDZONE,
        SUPPLYZONE,
        ENTRY,
        TARGET1,
        TARGET2,
        STOPLOSS,
        ENTRY2,
        PITCHFORK,
        FREEHAND
    }
    public enum SS_ChartToolOptions
    {
        ADDTOOL,
        HIDETOOL,
        SHOWTOOL,
        REMOVETOOL
    }
    /// <summary>
    /// SAVECHART (0) is the default. SAVECHART, LOADCHART and the others also exist in SS_Command
    /// with larger values, so they carry across by name only.
    /// </summary>
    public enum SS_ChartOption
    {
        SAVECHART,
        LOADCHART,
        LOADCHARTBYNAME,
        SAVECHARTIMAGE,
        SAVETEMPLATE,
        LOADTEMPLATE,
        LOADDAILYTEMPLATE,
        LOADINRADAYTEMPLATE,
        SAVECHARTDATA
    }
    /// <summary>
    /// NONE (0) is the default, and DAILY and INTRADAY are 1 and 2.
    /// </summary>
    public enum SS_ChartTemplateType
    {
        NONE,
        DAILY,
        INTRADAY
    }
    public enum SS_ChartShowOptionAction
    {
        SHOWOPTION,
        HIDEOPTION
    }
    public enum SS_ChartShowOptions
    {
        DATALIST,
        DATAWINDOW,
        CLOSELINE,
        OPENLINE,
        LOWLINE,
        HIGHLINE,
        TICKAVGLINE,
        BIDASKPANEL
    }
    /// <summary>
    /// These have the same names and relative order as SS_Command's ADDSTUDY to REMOVESTUDY, but
    /// they are numbered from 0 here, so only a name conversion carries a value across.
    /// </summary>
    public enum SS_ChartIndicatorsAction
    {
        ADDSTUDY,
        MODIFYSTUDY,
        HIDESTUDY,
        UNHIDESTUDY,
        REMOVESTUDY
    }
    /// <summary>
    /// CHANGESCRIP (0) is the default.
    /// </summary>
    public enum SS_ChartScrip
    {
        CHANGESCRIP,
        NEWSCRIP
    }
    /// <summary>
    /// DATERANGE 0, ZOOMBOX 1 and RESETZOOM 2. SS_Command spells these DATERANGEZOOM, ZOOM and
    /// ZOOMRESET.
    /// </summary>
    public enum SS_ChartZoom
    {
        DATERANGE,
        ZOOMBOX,
        RESETZOOM
    }
    /// <summary>
    /// Its single member CHART is also the default 0. Casting any other integer here gives an
    /// unnamed value.
    /// </summary>
    public enum SS_Graph
    {
        CHART
    }
    /// <summary>
    /// The suggestion panels a chart search opens; a typed word that names one adds it.
    /// </summary>
    public enum SS_ChartEnum
    {
        CHART,
        INDICATOR,
        ALLINDICATOR,
        RECENTINDICATOR,
        RESENTCHART,
        CHARTTYPE,
        CHARTINTERVAL,
        CHARTBOOK,
        CHARTTEMPLATE
    }
    public enum SS_ChartBook
    {
        NEWCHARTBOOK,
        FAVORITECHARTBOOK
    }
    /// <summary>
    /// LASTVIEWED (0) is the default book type.
    /// </summary>
    public enum SS_ChartBookType
    {
        LASTVIEWED,
        PREDEFINE,
        SAVEDMW,
        FAVOURITE
    }

    /// <summary>
    /// NONE (0) is the default. The statuses follow from PENDING = 1 to AFTERHOUR = 9.
    /// </summary>
    public enum SS_OrderStatus
    {
        NONE,
        PENDING,
        FULLYEXECUTED,
        CANCELLED,
        TRIGGERED,
        EXPIRED,
        INPROCESS,
        FREEZED,
        REJECTED,
        AFTERHOUR
    }

    /// <summary>
    /// NONE (0) is the default. BKT_TSL, IG_BKT_INTRA and the others keep their underscores, so
    /// ToString and Enum.Parse use them exactly as written.
    /// </summary>
    public enum SS_OrderType
    {
        NONE,
        NORMAL,
        BRACKET,
        BKT_TSL,
        IG_BKT_INTRA,
        IG_BKT_CONTROL,
        TRAILING_SL
    }


    /// <summary>
    /// GENERAL is 0, so an unset value reads as GENERAL rather than as none. Counting on, the chart
    /// group begins at CHART = 9.
    /// </summary>
    public enum SS_Setting
    {
	    GENERAL,
        RESEARCH,
        RESEARCHLEGENDS,
        LAYOUTCOLORS,
        NEWSANDEVENTS,
        MARKETWATCH,
        ADMINSETTING,
        SHORTCUT,

        IGNITE,
        
        // Chart
		CHART,
        CHARTDATA,
        CHARTTOOLBAR,
        CHARTTOOLS,
        CHARTFIBONACCIEXTENSION,
        CHARTHORIZONTALLINE,
        CHARTTEXT,
        CHARTTRENDLINE,
        CHARTFREELINE,
        CHARTSYMBOL,
        CHARTRETRACEMENT,
        CHARTVERTICALLINE,
        CHARTPIVOTLEVELS,
        CHARTPITCHFORK,
        CHARTENTRYLINE,
        CHARTTARGETLINE,
        CHARTSTOPLOSSLINE,
        CHARTPENCIL,
        CHARTIGNITETOOL,
        CHARTDEMANDZONE,
        CHARTSUPPLYZONE,
        CHARTOTHERLINE,
        CHARTTICKAVERAGELINE,
        CHARTPREVIOUSCLOSELINE,
        CHARTPREVIOUSOPENLINE,
        CHARTPREVIOUSHIGHLINE,
        CHARTPREVIOUSLOWLINE,
        CHARTOTHER,
        CHARTDATALISTING,
        CHARTDAYSEPARATOR,
        CHARTMOUSEPOINTER,
        CHARTALERTTOTRADE,
        CHARTBOOK,
        /// <summary>
        /// From EQUITY to INCREMENTALVALUE the names reappear in SS_Command with a SETTING or
        /// SETTINGS suffix, and ORDER inserted for the market kinds (FUTUREORDERSETTING, for
        /// example), so neither names nor integers map directly.
        /// </summary>
        EQUITY,
        EQUITYFUTURES,
        EQUITYOPTIONS,
        CURRENCYFUTURES,
        CURRENCYOPTIONS,
		INCREMENTALVALUE,
    }

    /// <summary>
    /// None (0) is the default. Members are PascalCase, unlike SS_Modules, whose CHART and RESEARCH
    /// hold other values, so the two enums match only ignoring case and only for some members.
    /// </summary>
    public enum SS_ModuleType
    {
        None,
        Scrip,
        CurrScrip,
        Dpsr,
        NetPosition,
        OrderBook,
        Tools,
        FAQs,
        ResearchStockIdea,
        ResearchAlphaDelivery,
        ResearchDeliveryCall,
        ResearchMomentum,
        ResearchSmartChart,
        ResearchMID,
        ResearchCTFT,
        News,
        Events,
        CorporateActions,
        EarningsNews,
        MicroEvents,
        IPOs,
        OpenNowIpo,
        UpcomingIpo,
        NewListingIpo,
        ToBeListedIpo,
        Chart,
        Research
    }

    /// <summary>
    /// NONE is 0, and over a hundred members follow, so any member inserted before the end
    /// renumbers all later ones.
    /// </summary>
    public enum SS_Modules
    {
        NONE,
        RECENT,
        SCRIP,
        CURRSCRIP,
        REPORTS,
        DPSR,
        NEWORDER,
        NETPOSITION,
        LIMITSTATEMENT,
        CASHOBLIGATION,
        SHAREOBLIGATION,
        INTRADAYLIMIT,
        DPDETAILS,
        SRDETAILS,
        UNSETLLEDPOSITION,
        ADMINREPORT,
        FUNDTRANSFER,
        SHARETRANSFER,
        TRANSACTIONREPORT,
        CAPITALGAINREPORT,
        SHORTCUTFORREPORT,
        PORTFOLIO,
        MARKETWATCH,
        PREDEFINEDMARKETWATCH,
        LOCALMARKETWATCH,
        GLOBALMARKETWATCH,
        INDICES,
        GLOBALINDICES,
        OPTIONCHAIN,
        MARKETDEPTH,
        PRICEALERT,
        CHART,
        INDICATOR,
        RECENTINDICATORS,
        CHARTINTERVAL,
        CHARTTYPE,
        CHARTBOOK,
        CHARTTEMPLATE,
        ALERTTOTRADE,
        ONECLICKFILTER,
        TOPTRADED,
        TOPTRADEDEDVOLUME,
        TOPTRADEDEDVALUE,
        BEST20,
        WORST20,
        HIGHESTGAINER,
        HIGHESTLOSSER,
        /// <summary>
        /// A C# identifier cannot start with a digit, so these names begin with an underscore, and
        /// ToString includes it, for example _52WEEKHIGH.
        /// </summary>
        _52WEEKHIGH,
        _52WEEKLOW,
        _52WEEKHIGHLOW,
        OIGAINER,
        OILOSSER,
        HIGHOFTHEDAY,
        LOWOFTHEDAY,
        ALLTIMEHIGH,
        ALLTIMELOW,
        TICKQUERY,
        TRENDING,
        IV,
        DYNAMICONECLICKFILTER,
        OPTIONCALCULATOR,
        SPANCALCULATOR,
        HEATMAP,
        SCANNER,
        NEWS,
        FNA,
        EVENTS,
        EARNINGS,
        CORPORATEACTIONS,
        MACROEVENTS,
        IPO,
        OPENNOWIPO,
        UPCOMINGIPO,
        NEWLISTINGIPO,
        TOBELISTEDIPO,
        RESEARCH,
        INVESTMENT,
        TOPPICKS,
        TODAYSCALL,
        RESEARCHREPORTS,
        FAQ,
        LAYOUT,
        ORDERBOOK,
        STOCKIDEA,
        STOCKIDEANEW,
        STOCKIDEAALL,
        ALPHADELIVERYPICKS,
        DERIVATIVECALLS,
        MOMENTUM,
        SMARTCHART,
        CTFT,
        MID,
        INTRADAYCALL,
        BULKORDER,
        BUY,
        SELL,
        GENERALSETTINGS,
        TOPBARSETTINGS,
        COMMANDS,
        TOOLS,
        RECENTSCHARTS,
        ADDSCRIP,
        SNAPTOEXCEL,
        EXPORTTOEXCEL,
        FEELITSAYIT,
        WHATSNEW,
        SCRIPMASTERDOWNLOADER,
        SCRIPMARGIN,
        SCRIPDETAILS,
        STOCKINVESTOR,
        LIVECHAT,
        DERIVATIVEREPORTS,
        DERIVATIVEORDERREPORT,
        DERIVATIVETURNOVERREPORT,
        CURRENCYREPORTS,
        CURRENCYORDERREPORT,
        CURRENCYTURNOVERREPORT,
        ADVANCEORDERS,
        BUYBIGTRADEORDER,
        SELLBIGTRADEORDER,
        BUYBRACKETORDER,
        SELLBRACKETORDER,
        BUYBRACKETTSLORDER,
        SELLBRACKETTSLORDER,
        ALLINDICES,
        WORLDINDICES,
        THEMES,
        BLACKTHEME,
        BLUETHEME,
        ORANGETHEME,
        SILVERTHEME,
        GENERAL,
        BIGTRADEORDER,
        BRACKETORDER,
        BRACKETTSLORDER,
        CALCULATOR,
        EMFDETAIL,
        EMFTODPDETAIL
    }

    /// <summary>
    /// NONE (0) is the default. NSE and BSE are 2 and 3 here but 0 and 1 in SS_HeatMapExch, so
    /// convert by name.
    /// </summary>
    public enum SS_ColumnType
    {
        NONE,
        ALL,
        NSE,
        BSE,
        FUTURE,
        LTP,
        ATM
    }

    /// <summary>
    /// The single member MYDPSTOCKS is 0, so it is also the default value.
    /// </summary>
    public enum SS_HeapMapName
    {
        MYDPSTOCKS
    }

    public enum SS_HeatMapExch
    {
        NSE,
        BSE
    }
    /// <summary>
    /// TOPTRADEDTURNOVER (0) is the default. BEST20 and WORST20 also exist in SS_Modules with other
    /// values.
    /// </summary>
    public enum SS_OneClkCondName
    {
        TOPTRADEDTURNOVER,
        TOPTRADEDQUANTITY,
        BEST20,
        WORST20,
        STOCKSAPPROACHING52WEEKHIGH,
        STOCKSAPPROACHING52WEEKLOW,
        VOLUMESHOCKER,
        HIGHESTGAINERS,
        HIGHESTLOSERS,
        PULLERSNDRAGGERS,
        OPENHIGH,
        OPENLOW,
        STOCKSAPPROACHINGUPPERCIRCUIT,
        STOCKSAPPROACHINGLOWERCIRCUIT,
        STOCKCROSS52WEEKHIGH,
        STOCKCROSS52WEEKLOW,
        XLTIVLEVEL,
        CHANGEINOPENINTERESTINCREASING,
        CHANGEINOPENINTERESTDECREASING,
        COSTOFCARRY,
        GAPUPOPENING,
        GAPDOWNOPENING
    }

    /// <summary>
    /// Labels come from Description: RECENT shows Recent Scrips and FAQ shows Learn/FAQ. NONE (0)
    /// is the default.
    /// </summary>
    public enum SS_RegionType
    {
        [Description("None")]
        NONE,
        [Description("All")]
        ALL,
        [Description("Scrip Locator")]
        SCRIPLOCATOR,
        [Description("Transactions")]
        TRANSACTION,
        [Description("News & Events")]
        NEWS,
        [Description("Research")]
        RESEARCH,
        [Description("Tools")]
        TOOLS,
        [Description("Learn/FAQ")]
        FAQ,
        [Description("Hints")]
        HINTS,
        [Description("Chart")]
        CHART,
        [Description("Marketwatch")]
        MARKETWATCH,
        [Description("Recent Scrips")]
        RECENT,
        [Description("Indices")]
        INDICES
    }

    /// <summary>
    /// Kind of a typed word. Values follow the older keyword kinds (4 was the scrip code).
    /// </summary>
    public enum KeyWordType
    {
        NONE = 0,
        MODULENAME = 1,
        ACTION = 2,
        EXCHANGE = 3,
        /// <summary>
        /// Casting 4 to this enum gives an unnamed value: Enum.IsDefined returns false for it, and
        /// ToString yields "4".
        /// </summary>
        SCRIPNAME = 5,
        UTEXT = 6,
        EXPIRYTYPE = 7,
        OPTIONTYPE = 8,
        EXPIRYDATE = 9,
        STRIKEPRICE = 10,
        MONEYTYPE = 11
    }

    /// <summary>
    /// What picked the module for a word; None while nothing has.
    /// </summary>
    public enum ModuleSelectedBy
    {
        None,
        Index,
        MarketWatch,
        Research,
        OptionChain,
        StockBoard,
        /// <summary>
        /// Daily and intraday charts are separate sources, with values 6 and 7.
        /// </summary>
        ChartDaily,
        ChartIntraday,
        FAQ
    }

    /// <summary>
    /// Level of a smart search log line.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Exception is 0 and so the default, so a level left unset reads as Exception, not as
        /// Informatiom.
        /// </summary>
        Exception,
        Informatiom
    }
}
