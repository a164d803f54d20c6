namespace Pelralix.TradeTiger.Global
{
    using System.Linq;
    using System.Security.AccessControl;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Action of an order request: a new order, a change to an existing one, or a cancel.
    /// </summary>
    public enum OrderType
    {
        New,
        Modify,
        Cancel
    }

    /// <summary>
    /// No numbers are set, so values follow declaration order; GTD and GTC come after IOC, and
    /// adding a value in the middle would shift them.
    /// </summary>
    public enum OrderValidity
    {
        GFD,
        MyGTD,
        IOC
        ,GTD
        ,GTC
    }

    /// <summary>
    /// Report context-menu actions. Implicit numbering means adding a value in the middle shifts
    /// every later one; add new values at the end.
    /// </summary>
    public enum ReportOptions
    {
        None,
        Modify,
        OrderDetails,
        TradeDetails,
        TRLDetails,
        Cancel,
        CancelAll,
        BacktoDPSR,
        MarketWatch,
        SaveReport,
        SaveBracketRpt,//Save BracketOrder Report to CSV File
        Filter,
        AddPosition,
        SquareOff,
        SquareOffAll,
        BacktoLimit,
        Sell,
        DPDetails,
        SRDetails,
        BacktoLimitDPSR,
        Transfer,
        HeatMap,
        ChartBook,
        EODReports,
        FundTransfer,
        Sync,
        TrailingSquareoff,
        ExchangeTransfer,
        DPtoMargin,
        /// <summary>
        /// The label reads "Pledge To DP Transfer" rather than the member name.
        /// </summary>
        [Description("Pledge To DP Transfer")]
        MargintoDP,
        BigtoInvest,
        SquareOffAllBkt,
        ExpandCollapseBracket,
        ExpandAllBracket,
        CollapseAllBracket,
        ModifyBracket,
        CancelBracket,
        GetLatestRptDetails,
        DefaultLayout,

        SqOffAtMarket,

        //New Additions
        MarketDepth,
        AddPriceAlert,
        Excercise,
        DontExcercise,
        SquareOffBkt,

        PortfolioGreek,

        [Description("DP To Pledge/EMF Transfer")]
        DPToMargin_EMF_Transfer,
        EMFTransferDetails,
        EMFMarginHairCutDetails,
        EMFHairCutDetails,

        SellFromEMF,
        EMFHolding,
        EMFCollateral,
        SaveLayout,

        TrailingSquareoffBSE,
        SquareOffBSE,

        SquareOffNSE,
        SquareOffAllNSE,
        SquareOffAllBSE,
        SellFromEMFBSE,
        SellBSE,
        AddPositionBSE,

        // ****** BULK BOX

        ///Add Position from NSE to Bulk order 
        AddPositionNSEtoBulkOrder ,

        ///Add Position from BSE to Bulk order 
        AddPositionBSEtoBulkOrder ,

        ///Square Off NSE to Bulk Order 
        SquareOffNSEtoBulkOrder ,

        ///Square Off BSE to Bulk Order 
        SquareOffBSEtoBulkOrder ,

         ///Square Off Derivatives to Bulk Order 
        SquareOffDeritoBulkOrder ,

        ///Square Off All NSE to Bulk Order 
        SquareOffAllNSEtoBulkOrder ,

        ///Square Off All BSE to Bulk Order 
        SquareOffAllBSEtoBulkOrder ,

         ///Square Off All Derivates to Bulk Order 
        SquareOffAllDeritoBulkOrder ,
        //End ***

        //******ADD TO BULK
        //Send this order line to bulk order spread
        SendThistoBulkOrder,
        
        //Send All Lines to Bulk Order Spread
        SendAlltoBulkOrder,
       
        //Send only Pending orders to Bulk Order Spread
        SendAlltoBulkOrderPending,
       
        //Send only Cancelled orders to Bulk Order Spread (As new Orders) - Reorder
        SendAlltoBulkOrderCancelled,
       
        //Send only Rejected orders to Bulk Order Spread (As new Orders) - Reorder
        SendAlltoBulkOrderRejected,
       
        //Send only Full Executed Order to Bulk Order Spread
        SendAlltoBulkOrderFullExe,
        //End ***

        //TradeTiger 5.0
        Rollover,
        SellInNCSelected,
        SellInBCSelected,
        SellFromEMFSelected,
        SellFromEMFBCSelected,
        SquareOffAllSelected,
        SquareOffNSESelected,
        SquareOffBSESelected,
        AddToBulkOrder
    }

    /// <summary>
    /// Description holds the display text, which does not always match the name, e.g. NFNetPostion
    /// shows "TurnOver".
    /// </summary>
    public enum ReportsName
    {
        [Description("None")]
        None,
        [Description("Order")]
        Order,
        [Description("Net Position")]
        NetPostion,
        [Description("DPSR")]
        DPSR,
        [Description("Unsettled Position")]
        UnsettledPos,
        [Description("Intraday Limit")]
        IntradayLimit,
        [Description("Trail Details")]
        TrailDetails,
        [Description("Order Details")]
        OrderDetails,

        [Description("Limit Statement")]
        Limit,

        [Description("Orders")]
        NFOrders,
        [Description("TurnOver")]
        NFNetPostion,
        [Description("Utilize Margin")]
        NFULWiseMargin,
        [Description("Excercise/Assign")]
        ExcerciseAssign,
        [Description("Position Analysis")]
        PositionAnalysis,
        [Description("Commodity Limit Statement")]
        CommLimit,
        [Description("Currency Limit Statement")]
        NCCurLimit,
        [Description("NewTradeDetails")]
        NewTradeDetails,
        /// <summary>
        /// The Description text ends in a trailing comma.
        /// </summary>
        [Description("ClientavailLimit,")]
        ClientavailLimit,
        [Description("NCTradeReport")]
        NCTradeReport,

        [Description("Cash Obligation")]
        CashOblicationRpt,
        [Description("Share Obligation")]
        ShareOblicationRpt,

        [Description("SR Details")]
        SRDetails,
        [Description("DP Details")]
        DPDetails,
        [Description("DPSRFundTransfer")]
        DPSRFundTransfer,
        [Description("DPSRDPtoMargin")]
        DPSRDPtoMargin,
        [Description("DPSRMargintoDP")]
        DPSRMargintoDP,
        [Description("BigtoInvest")]
        BigtoInvest,

        [Description("NF OrderDetails")]
        NFOrderDetails,
        [Description("NF TradeDetails")]
        NFTradeDetails,

        [Description("DP To Pledge/EMF")]
        DPToMargin_EMF,

        [Description("EMF Limit")]
        EMFLimit,
        [Description("Pledge To DP")]
        MarginToDP,
        [Description("EMF Holding")]
        EMFHolding,
        [Description("EMF Colateral")]
        EMFColateral,

    }

    /// <summary>
    /// Description gives the product code string for each value.
    /// </summary>
    public enum ProductCode
    {
        [Description("TTNormal")]
        TTNormal,
        [Description("ALGO")]
        Algo,
        [Description("IGNITE")]
        Ignite,
        [Description("ATC")]
        ATC,
        [Description("TTAPI")]
        TTAPI
    }

    public enum OrderInvoke
    {
        None
       ,SquareOff
       ,AddPosition
       ,SellFromDPSR
       ,SquareOffAll
       ,Chart
       ,LoadPrevOrder
       ,SquareOffAtMarket
       ,SmartsearchQty
       ,Rollover
       ,AddToBulkOrder
        ,SquareoffAllSelect
        , SquareOffSelectPos
        , SquareOffSelectTurn
        
    }

    public enum ProductType
    {
        None,
        [Description("Investment")]
        Investment,
        [Description("Big Trade")]
        BigTrade,
        [Description("Big Trade+")]
        BigTradePlus,
        [Description("EMF")]
        EMF
    }

    public enum OrderReportGrids
    {
        gridOrderReport
        , grdFullyExecuted
        ,grdOthers
    }

    public enum OrderPriceType
    {
        Limit,Market
    }

    public enum ReportRequest
    {
        IsRequestPending = 0,
        IsRequested
    }

    /// <summary>
    /// Numbers are fixed and not in a row (1, 2, 11, 12, 22, 32); Description holds the short code,
    /// empty for None.
    /// </summary>
    public enum TransType : short
    {
        [Description("")]
        None = 0,
        [Description("B")]
        BUY = 1,
        [Description("S")]
        SELL = 2,
        [Description("BM")]
        BUYMARGIN = 11,
        [Description("SM")]
        SELLMARGIN = 12,
        [Description("SAM")]
        SELLAMARGIN = 22,
        [Description("SS")]
        SHORTSELL = 32
    }

    /// <summary>
    /// Implicit ordinals, so order matters if stored as numbers.
    /// </summary>
    public enum OrderCurrentStatus
    {
        InProcess,
        Pending,
        PartlyExecuted,
        FullyExecuted,
        Triggered,
        Cancelled,
        Freezed,
        Expired,
        Rejected,
        Afterhour,
        NotSentToExch
    }

    #region New Additions

    public enum MFAuthAccepted
    {
        eNotRequested
, eAccepted
, eNotAccepted
    }

    public enum MFAccessInvoke
    {
        eMFMarketWatchWindow,
        eMFReport
    }

    #endregion New Additions

    /// <summary>
    /// Tiers go up from Level1 to Level4; each higher one also includes the ones below.
    /// </summary>
    public enum ModuleLevel
    {
        Level1, //Access to all under Light
        Level2, //Access to all under Premium but not excluding Light
        Level3, //Access to all under Prime but not exlcuding Premium and Light
        Level4  //Access to all
    }

    public enum OrderTradeType
    {
        /// <summary>
        /// Declaration order fixes each value's number; OrderTradeTypeNew keeps the same first
        /// seven and adds EMFB and EMFS after them.
        /// </summary>
        B, BM, S, SM, SS, BMP, SMP
    }
    public enum OrderTradeTypeNew
    {
        B, BM, S, SM, SS, BMP, SMP, EMFB, EMFS
    }

    public enum InstrumentType : short
    {
        None = 0,
        FI = 1,
        FS = 2,
        OI = 3,
        OS = 4,
        FUTIRF = 5,
        FUTCUR = 6,
        OPTCUR = 7
    }

    /// <summary>
    /// Messenger takes 0 and Research 1 by default; 2 is not used, so Ignite is 3.
    /// </summary>
    public enum RecommendedSource
    {
        None = -1,
        Messenger,
        Research,
        Ignite = 3,
        ATC = 4
    }

    public enum OrderGroup
    {
        [Description("Pending")]
        Pending = 0,
        [Description("Fully Executed")]
        FullyExecuted,
        [Description("Others")]
        Others,
        [Description("None")]
        None
    }

    /// <summary>
    /// Each number is the column index of that field in an FO order report row, with gaps for
    /// columns not named here; the values must match the row layout.
    /// </summary>
    public enum FOOrderRptColumn
    {//<!--FO ORDER COLUMNS-->
        CustomerId = 0,
        OrderId = 1,
        ScripName = 3,
        BuySellType = 5,
        OrderPrice = 7,
        ExecPrice = 9,
        OrderStatus = 10,
        ExcDateTime = 14,
        ExcOrderId = 15,
        OrderTriggerPrice = 22,
        ParentOrderId = 44,

        UpperPrice = 47,
        LowerPrice = 48,
        ChildSLPrice = 49,

        TrackStatus = 51,
        IsSLExecuted = 57
    }

    public enum OrderTrackStatus
    {
        TrackInProcess,
        TrackCompleted,
        TrackCancelled
    }

    /// <summary>
    /// Names follow the WMI classes that describe each part of the system.
    /// </summary>
    public enum SysParameter
    {
        Win32_OperatingSystem,
        Win32_Processor,
        Win32_PhysicalMemory,
        Win32_VideoController,
        Win32_LogicalDisk
    }

    /// <summary>
    /// None is declared last, so it takes 3, not 0.
    /// </summary>
    public enum ReqStatus
    {
        NEW, MODIFY, CANCEL, None
    }

    public enum TSLStatergy
    {
        [Description("Market Price")]
        Market,
        [Description("When Price Reach")]
        PriceReach
    }

    public enum PlanWindow
    {
        OpenBracketOrder,
        CreatePlan,
        Cancel
    }

    /// <summary>
    /// 0-None, 1-OTP, 2-TOTP, 3-trade password, 4-activate OTP
    /// </summary>
    public enum LoginType
    {
        None,
         OTP,
         TOTP,
         Trade,
         ActivateOTP
    }
    /// <summary>
    /// 0-generate otp / securitycode
    /// 1-validate otp / securitycode
    /// 2-validate TOTP
    /// </summary>
    public enum TwoFactorReqType
    {
        GENERATEOTP,
        VALIDATEOTP,
        VALIDATETOTP,
        VALIDATEPBDNT,
        ACTIVATEOTP
    }
}
