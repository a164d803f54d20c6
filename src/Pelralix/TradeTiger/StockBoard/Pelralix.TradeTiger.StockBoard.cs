using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Pelralix.TradeTiger.StockBoard
{
    #region StockView Database entities

    /// <summary>
    /// Data Transactions for Trade tiger stock Feed.
    /// </summary>
    public enum eStockViewFeed
    {
        /// <summary>
        /// Values start at 1 and are fixed, so a default of 0 does not match any feed.
        /// </summary>
        DashBoard = 1,
        StockInFocus = 2,
        CompanyDetails = 3,
        IndexView = 4,
        IntradayCalls = 5,
        PeerComparison = 6,
        MarketView = 7
    }

    /// <summary>
    /// Data transactions for Trade Tiger Stock View core
    /// </summary>
    public enum eStockViewCore
    {
        /// <summary>
        /// Values start at 1 and are fixed, so a default of 0 does not match any core transaction.
        /// </summary>
        CoreVersion = 1,
        ViewMaster = 2,
        NewsTypeMaster = 3,
        TrendMaster = 4,
        FinancialHeaders = 5,
        StockRecoMapping = 6,
        StockExchange = 7
    }

    /// <summary>
    /// Stock Tabs Loading Sequence
    /// </summary>
    public enum eStockTab
    {
        Stock,
        Index,
        StockInFocus,
        /// <summary>
        /// Intraday is pinned to 4 while Stock, Index and StockInFocus take 0, 1 and 2, so 3 is
        /// never produced. Keep the explicit value if members are reordered or added.
        /// </summary>
        Intraday = 4
    }

    #endregion

    #region General

    public enum NewsImpact
    {
        /// <summary>
        /// The sign of each value matches the impact direction. Neutral is 0, which is also the
        /// value of an uninitialised NewsImpact.
        /// </summary>
        Positive = 1,
        Negative = -1,
        Neutral = 0
    }

    /// <summary>
    /// Defines the fields available for ColorKywords table.
    /// </summary>
    public enum eColorKeyWords
    {
        KeyWords,
        ColorCode,
        ColorVersion,
        IsActive
    }

    #endregion

    #region Financials

    /// <summary>
    /// Defines the fields available for Financial Headers.
    /// </summary>
    public enum eFinancialsView
    {
        /// <summary>
        /// Each implicit value is the field's position, counting from 0. Reordering members changes
        /// which field is read.
        /// </summary>
        ScripCode,
        ScripName,
        FinancialYear,
        IsActual,
        FinancialVersion,
        IsActive,
        Data
    }

    #endregion

    #region MarketView

    /// <summary>
    /// Defines the fields available for Market View for each scrips.
    /// </summary>
    public enum eMarketView
    {
        /// <summary>
        /// Each member's position is its field index. Add new fields at the end so existing indexes
        /// stay the same.
        /// </summary>
        MarketViewId,
        ScripCode,
        ScripName,
        RecoFirm,
        RecommendationId,
        Target,
        RecoDate,
        PotentialUpDown,
        Details,
        ViewLink,
        UpdateDateTime,
        MarketVersion,
        IsActive
    }

    public delegate void OnMarketViewAddUpdateArgs(Global.Constants.eCRUD crud, MarketView sView);

    public delegate void OnMarketViewCoreCompletedArgs();
    #endregion

    #region NewsView

    /// <summary>
    /// Defines the fields available for Market News view for each scrios.
    /// </summary>
    public enum eNewsView
    {
        NewsViewId,
        ScripCode,
        ScripName,
        NewsTypeId,
        NewsImpact,
        HeadLines,
        NewsContent,
        Source,
        SourceLink,
        NewsDateTime,
        UpdateDateTime,
        NewsVersion,
        IsActive
    } 

    #endregion

    #region FundamentalView

    /// <summary>
    /// Defines the fields available for Fundamental View for each scrip.
    /// </summary>
    public enum eFundamentalView
    {
        FundViewId,
        ScripCode,
        ScripName,
        RecoPrice,
        Target,
        StopLoss,
        View,
        Rating,
        PotentialUpDown,
        InitDate,
        PelralixView,
        InvestmentTrivia,
        FundVersion,
        IsActive
    }

    /// <summary>
    /// Defines the fields available for Peers View for each scrips.
    /// </summary>
    public enum ePeersView
    {
        ScripCode,
        ScripName,
        ActivePeers,
        InActivePeers
    }

    /// <summary>
    /// Defines the fields available for ScripDetail for each scrips.
    /// </summary>
    public enum eScripDetail
    {
        ScripCode,
        ScripName,
        MarketCap,
        BookValue,
        StockPE,
        DivYield,
        ScripVersion,
        IsActive,

    }

    /// <summary>
    /// Defines the fields available for Recommendation Masters.
    /// </summary>
    public enum eRecoType
    {
        /// <summary>
        /// Values start at 1, so a default of 0 is not a valid recommendation type.
        /// </summary>
        BUY = 1,
        SELL = 2,
        HOLD = 3
    }

    /// <summary>
    /// Defines the fields available for View Masters.
    /// </summary>
    public enum eStockView
    {
        ScripCode,
        ScripName,
        FundView,
        BuyView,
        SellView,
        HoldView,
        StockViewVersion
    }

    #endregion

    #region IndexView

    /// <summary>
    /// Defines the fields available for Index Views.
    /// </summary>
    public enum eIndexView
    {
        /// <summary>
        /// Members without explicit values are used as field positions. ReversalTwo and ViewAction
        /// come after IsActive, so new fields must be appended to keep earlier positions unchanged.
        /// </summary>
        IndexViewId,
        IndexCode,
        IndexName,
        ExchangeId,
        ViewId,
        TrendId,
        TargetOne,
        TargetTwo,
        Reversal,
        RiskReward,
        InitDateTime,
        IndexVersion,
        IsActive,
        ReversalTwo,
        ViewAction

    }

    #endregion

    #region TechnicalView

    /// <summary>
    /// Defines the fields available for Technical View of a Scrip.
    /// </summary>
    public enum eTechView
    {
        /// <summary>
        /// Field positions run from 0 up to IsActive at 15, in declaration order.
        /// </summary>
        TechViewId,
        ScripCode,
        ScripName,
        ViewId,
        TrendId,
        InitPrice,
        TargetOne,
        TargetTwo,
        Reversal,
        Risk,
        Reward,
        RRRatio,
        Action,
        InitDate,
        TechVersion,
        IsActive
    }

    #endregion

    #region Company Detail

    /// <summary>
    /// Defines the fields available for ScripMaster.
    /// </summary>
    public enum eScripMaster
    {
        NseScripcode,
        BseScripCode,
        ScripName,
        ISINCode,
        IndustryName,
        UpdateVersion,
        IsActive
    }

    #endregion

    #region TodaysCue

    /// <summary>
    /// Defines the fields available for Todays Cue
    /// </summary>
    public enum eTodaysCue
    {
        TodaysCueId,
        CueTypeId,
        CueNote,
        InitDateTime,
        TodaysCueVersion,
        IsActive
    }

    public delegate void OnTodaysCueUpdateHandler();

    #endregion

    #region Intraday Calls

    /// <summary>
    /// Defines the column index for *_stockview_techshort_feed.xml file.
    /// </summary>
    public enum eTechShortView
    {
        /// <summary>
        /// Positions follow the column order of the feed file. Inserting a member shifts every
        /// later index.
        /// </summary>
        ViewName,
        TrendName,
        TargetOne,
        TargetTwo,
        Reversal
    }
    #endregion

    #region Update Index Display Data

    public delegate void OnUpdateIndexDisplayDataHandler(DataModel.Tick tick);
    #endregion

    #region Win Analyzer
    /// <summary>
    /// Defines the fields available for Technical View graphs.
    /// </summary>
    public enum eTechViewGraph
    {
        TechViewId,
        ScripName,
        ViewId,
        TrendId,
        RecoPrice,
        TargetOne,
        TargetTwo,
        Reversal,
        InitiateDateTime,
        TechVersion
    }

    /// <summary>
    /// Defines the fields available for Fundamental View graphs.
    /// </summary>
    public enum eFundViewGraph
    {
        FundamentalViewId,
        ScripName,
        RecoPrice,
        Target,
        Stoploss,
        FundView,
        Rating,
        PotentialUpDown,
        InitiateDateTime,
        FundVersion
    }

    /// <summary>
    /// Client's Net Position
    /// </summary>
    public enum eColumnName
    {
        NetPosition,
        DpsrPosition
    }

    #endregion

    #region AAdmin

    public enum eAAdminNetPosition
    {
        /// <summary>
        /// These are column positions in the admin net position report, not a running sequence.
        /// Columns in between, such as 1, 2 and 4 to 10, are not read. Change a value only when the
        /// report layout changes.
        /// </summary>
        CustomerId = 0,
        ScripName = 3,
        NetPosition = 11,
        MtmPL = 15,
        Bpl = 16,
        NetMarginQty = 23,
        MarginMtm = 27,
        MarginBpl = 28
    } 

    #endregion

    #region AAdmin-Fno-WinAnalyzer Report

    public enum eAdminFnoNetPosition
    {
        /// <summary>
        /// These are sparse column positions in the F&amp;O net position report. The gaps are
        /// columns that are not read.
        /// </summary>
        CustomerId = 0,
        ScripName = 2,
        Contract = 3,
        NetQty = 8,
        Mtm = 18,
        Bpl = 19,
        OptionType = 21
    }
    #endregion

    #region AAdmin-DPSR Report

    public enum eAdminDpsrReport
    {
        /// <summary>
        /// These are sparse column positions in the DPSR report. Aval is read from column 12 and
        /// HoldPrice from column 13.
        /// </summary>
        CustomerId = 0,
        ScripName = 2,
        Exchange = 3,
        Aval = 12,
        HoldPrice = 13
    }

    #endregion

    #region Common Interface
    public interface IShape
    {
        void Draw(System.Windows.Media.DrawingContext dcObj, List<System.Windows.Point> points);
    }

    public interface ICMP
    {
        /// <summary>
        /// The current and previous last traded prices are kept together so callers can compare the
        /// latest tick with the one before it.
        /// </summary>
        float LTPrice { get; set; }
        float PreviousLTPrice { get; set; }
    }

    #endregion

    /// <summary>
    /// Tabs of the company detail view.
    /// </summary>
    public enum eCompanyTab
    {
        /// <summary>
        /// The order of members gives each tab's position, starting with MarketDepth at 0.
        /// </summary>
        MarketDepth,
        Position,
        News,
        TechnicalView,
        FundamentalView,
        MarketView,
        Financials,
        Peers
    }

    #region New Charting

    public enum XInterval
    {
        /// <summary>
        /// Every interval has an explicit number (0 to 12), so stored or transmitted values keep
        /// their meaning if members are reordered. A new interval needs a number not already used.
        /// </summary>
        SEC=0,
        ONEMIN = 1,
        TENMIN = 2,
        FIFTEENmin = 3,
        HOUR = 4,
        day = 5,
        Fifteen = 6,
        Week = 7,
        Month = 8,
        TwoMonth = 9,
        HalfYear = 10,
        Year = 11,
        FiveYear = 12,
    } 
	#endregion

    public delegate void UCDetailScripOnBackClickHandler();

    /// <summary>
    /// Opens the company detail view for a scrip on the given tab.
    /// </summary>
    public delegate void OnDetailViewInitiateHandler(int scripCode, string scripName, eCompanyTab eTab);

    #region Trade Request

    /// <summary>
    /// Request for Analytics Data  
    /// </summary>
    public delegate void OnRequestHandler(Global.Constants.TradeRequestTranCode transCode, string reqData);

    /// <summary>
    /// Request for Suggested Script on Touchline  
    /// </summary>
    public delegate void OnRefreshRequestHandler(Global.GraphKey graphKey);

    #endregion

    #region IndexView View

    public delegate void OnStockViewNewsUpdateHandler(NewsView nv);

    /// <summary>
    /// Raised with the transaction code of the core download that finished.
    /// </summary>
    public delegate void OnStockViewCoreCompletedArgs(Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode transCode);

    public delegate void OnStockViewAddUpdateArgs(Pelralix.TradeTiger.Global.Constants.eCRUD crud, StockViewDashBoard sView);

    public delegate void OnStockViewDeltaDownloadCompletedHandler();

    public delegate void OnStockViewDeltaCalculation();

    #endregion

    #region Analytics Request

    public delegate void OnRefreshCompanyDataHandler();
    public delegate void OnRefreshChartHandeler();

    #endregion

    #region Order Request
    /// <summary>
    /// Carries a single order together with a list of orders for bulk placement.
    /// </summary>
    public delegate void OnPlaceBulkOrderHandler(Global.OrderInfo orderInfo, List<Global.OrderInfo> orderList);
    #endregion
    public delegate void OnStockLoad(eStockTab eSTab);
    public delegate void OnLoadForSearchHandler();
    public delegate void OnChartChangeHandler(Global.Constants.TradeRequestTranCode TransCode, string TermType);
    public delegate void OnAddCurrentTickDataHandler(Global.GraphKey gk);
    public delegate void OnDeltaValuesCompletedHandler();
    public delegate void OnFavouriteLimitReachedHandler();
    /// <summary>
    /// One handler serves both directions. The flag selects between subscribing and unsubscribing
    /// for the given market watch items.
    /// </summary>
    public delegate void OnLtpRequestHandler(bool isSubscribe, List<Global.MarketWatchItem> lstMarketWatchItem);
    public delegate void OnDetailScripFocusLostHandler();
    public delegate void OnSendStockViewSubscriptionRequest();
}
