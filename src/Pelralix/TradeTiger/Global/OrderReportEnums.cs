/*
 * Enum vocabulary for orders, reports, products, statuses, login steps and access levels. Most
 * enums number their members from zero by position, so inserting a member before others renumbers
 * every later one. Many lists include aliases written as Name = Other, which share the other
 * member's value. When an alias sits mid-list, counting resumes at the aliased value plus one, so
 * the member after it can repeat an earlier value. Description attributes give display text apart
 * from member names.
 */
namespace Pelralix.TradeTiger.Global
{
    using System.Linq;
    using System.Security.AccessControl;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Order kinds and actions; New is 0 and so the default value.
    /// </summary>
    public enum OrderType
    {
        New,
        Modify,
        Cancel,
        AMENDED, AMO, AdminSquareOff, Advance, All, AtMarket, Automatic, BO,
        /// <summary>
        /// CANCEL = Cancel makes CANCEL 2, and counting restarts there, so CO becomes 3, the same
        /// value as AMENDED; ToString on 3 may give either name, and a switch cannot list both as
        /// separate cases.
        /// </summary>
        Bracket, BracketOrder, Buy, CANCEL = Cancel, CO, COMPLETE, Cancellation, Conditional,
        DEFAULT, ForceCancel, FourLeggStrategy, GTD, GTT, GTTOrder, GoodTillMet, LIMIT,
        /// <summary>
        /// Because MODIFY = Modify is 1, MTF becomes 2 and equals Cancel; likewise MARKET, right
        /// after Limit = LIMIT, equals LIMIT_MKT_PROTECT.
        /// </summary>
        LIMIT_MKT_PROTECT, Limit = LIMIT, MARKET, MODIFY = Modify, MTF, Market = MARKET, MarketOrder, MarketProtection,
        Modification, ModifyOrder, Net_Position, NewOrder, None, Normal, NormalMarket, Online,
        /// <summary>
        /// Regular = REGULAR is followed by SENT, which takes REGULAR plus one.
        /// </summary>
        Open, OrderModify, OrderPlan, Others, Partial, Pending, REGULAR, Regular = REGULAR,
        SENT, SL, SQOFF_LIMIT, STOPLOSS, Sell, SingleOrderCancel, SquareOff, SquareoffAll,
        StopLimit, StopLoss = STOPLOSS, StopLossLimit, StopLossOrder, TRADED, TSL_MODIFY, TrailingSL, TrailingStopLoss
    }

    /// <summary>
    /// GFD is 0 and the default.
    /// </summary>
    public enum OrderValidity
    {
        GFD,
        MyGTD,
        IOC
        ,GTD
        ,GTC,
        /// <summary>
        /// Day = DAY restarts counting, so DayOrder takes DAY plus one, the value Date already has.
        /// </summary>
        AON, BI, DAY, Date, Day = DAY, DayOrder, FOK, GTCNEW,
        GTDate, GoodTillDate, GoodTillDays, GoodTillTrigger, IFF, IMMEDIATE, ImmediateOrCancel, IntraDay,
        NR, NoCheck
    }

    /// <summary>
    /// Report menu actions; None is 0 and the default, and every member up to the alias line is
    /// numbered by position.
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
        /// The Description text differs from the member name, so a lookup by description and one by
        /// name give different strings.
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

        /// <summary>
        /// A display description is set only for this member and MargintoDP; the other members have
        /// none.
        /// </summary>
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
        /// <summary>
        /// The Selected members count on from Rollover one by one; none has a fixed number.
        /// </summary>
        SellInNCSelected,
        SellInBCSelected,
        SellFromEMFSelected,
        SellFromEMFBCSelected,
        SquareOffAllSelected,
        SquareOffNSESelected,
        SquareOffBSESelected,
        AddToBulkOrder,
        /// <summary>
        /// This long run goes on counting from AddToBulkOrder; names such as All and Open repeat
        /// names in other enums, but each enum keeps its own numbers.
        /// </summary>
        ACCEPTBUY, ACCEPTSELL, ADPFTransfer, Add, AddAdvToStox, AddMTF, AddOrder, AddPosition_CF,
        AddToMW, AddToMarketWatch, AdvanceOrder, Alert, All, AllOrders_Detailed, AllOrders_Detailed_WithoutCompanyName, AllOrders_Record,
        AllRefresh, ApproveOrReject, AuditTrail, AutoFit, AutoSqOff, BC_ModifyBoth, BC_Square_Off, BSEBUY,
        BSELIQUIDATION, BSESELL, BUY, BUYMF, BackEncashment, BackFundTransferVC, BackOfficeTradeView, BackToAlert,
        BackToCMSell, BackToCashBuy, BackToDay, BackToDayCash, BackToDayLimit, BackToFAC, BackToLimitBuy,
        BackToLimitSell, BackToLimitSpread, BackToMarketBuy, BackToMarketSell, BackToPOSOL, BackToPOSOM, BackToPending, BackToRMS,
        BackToRMSCash, BackToRMSCommodity, BackToRMSCurrency, BackToRMSDerivative, BackToRMSDiff, BackToRMSOption, BacktoBracketOrder, BacktoCalc,
        BacktoCoverOrder, BacktoRD, BacktoRDHeatMontory, BacktoSmf, BacktoSpread, BatchCloseOR, BigtoinvestExport, BookProfit,
        BracketLegExit, BranchMargin, BulkCancel, BulkCancelAll, BulkModify, BulkModifyAll, BulkOrderCancellation, BulkOrderModification,
        ButtonDay, COUNTEROFFER, CSPnLExp, CSPnLTax, CancelAllBSE, CancelAllModifyByClient, CancelAllNSE,
        CancelAllOrder, CancelBCOrder, CancelBSE, CancelCOLOrder, CancelCOPOrder, CancelMulti, CancelMultiBSE, CancelNSE,
        CancelNormal, CancelNormalBSE, CancelOrder, CancelOrderList, CancelPendingOrder, CancelSelected, CashAll, CashBook,
        CashCompleted, CashInquiry, CashPnd, CashPosition, Chart, ChildOrders, ClearSortingNetPosition, ClientInfo,
        ClientMargin, ClientSummary, CloseOR, CollapseAll, CollapseDetail, ColumBuildUp, ColumnChooser, ContractTradingLedger,
        Convert, ConvertAll, ConvertFromMenu, ConvertPartial, ConvertPosition, ConvertSelected, Copy, CorporateAction,
        CtrlB, CtrlS, CustomFilter, DMM_Price_Modify, DMM_Qty_Modify, DPToMarginExport, DecreaseQty, Default,
        Delete, DeliveryOD, DematJournalRightAddPosition, Design, DetailedTradeList, DetailsWithOption, DirectIpo, DownloadSecurityReport,
        DpToPledge, DpTransaction, DuplicateOrder, DynamicReport, EODSummary, EditWatch, Esc, ExcelView,
        ExchillaStats, ExecuteAll, ExitBO, ExitOffMarket, ExpandAll, ExpandCollapse, ExpandCollapseDetail, ExpandDetail,
        Export, ExportCSV, ExportToExcel, FNO_ButtonCancel, FNO_ButtonDelete, FNO_ButtonModify, FNO_ButtonTrade, Hide,
        HideAll, HideToShow, HistoricalOrderBook, ICO_DefaultReport, ICO_ExitPrint, ICO_ShowDetails, IncreaseQty, Insert,
        Instance, InvestmentToMargin, LIQUIDATION, Ledger, LimitStatement, LimitStatementProduct, LimitStmt, MULTISELECT,
        MarginToDPExport, MarginToInvestment, MarketPicture, ModifyAdvToStox, ModifyAll, ModifyAllOrder, ModifyBCOrder, ModifyBKTOrder,
        ModifyBoth, ModifyCancelNetPositionBuySell, ModifyCancelNetPositionRow, ModifyGtd, ModifyGtdBSE, ModifyGtdFromMenu, ModifyGtdNSE, ModifyKeep_Original,
        ModifyLimit_SL, ModifyOCOOrder, ModifyOR, ModifyOrder, ModifyOrderEO, ModifyTarget, ModifyToMarketOrder, More,
        MultiSellCredit, MultiSellOrder, NFCancelAllOrders, NFLoadModifyOrder, NFPortfolioGreeks, NFSquareOff, NFSquareOffAll, NFSquareOffBKT,
        NFSquareOffOnSelected, NFSquareOffOnSelectedBKT, NFSquareOffOnSwiped, NetPosition, NetPositionBSE, NetPositionReport, NetPositionSegment, NewOrder,
        NewRtd, NewSL, NotAllowedOrder, Open, OpenTradeBSE, OrderGroupToogleChecked, OrderHistory, OrderRightClickAddPosition,
        Orders, PageSetup, PayIn, PayOut, PendingCollateral, PendingOrder, PendingOrderList, PlaceStpFromRLV,
        PlaceStpFromTrading, PopUpOrder, PopUpOrderBKT, PortfolioGreeks, Position, Preview, PreviousDayNetPosition, PreviousDayPosition,
        PriceAlert, Print, PrintPreview, Printer, QuickExportToExcel, R, RENEGOBUY, RENEGOSELL,
        RMSReport1, RMSReport2, Refesh, Refresh, RefreshReport, Rejection, RepeatPosition, ReportHistory,
        ReportVisable, ResetCurrentReport, ResetLayout, ResetToDefault, RestoreLayout, ReverseOrder, RptNFOrderDetails, RptTRLDetails,
        RptTradeDetails, Save, SaveBracketReport, SaveConfigBracket, SaveReportSettings, SaveTheGrid, ScripDetails,
        ScripInfo, ScripWise, Search_Customer, SecurityLedger, SellCredit, SellFromHolding, SellFromRLV, SellFromTrading,
        SellOrder, ShortFall, Show, ShowAll, ShowCriteria, ShowCustomReport, ShowGraphs, SqOffAtLimit,
        SqOffExCash, SqOffExFAC, SqOffGroup, SqOffPartial, SqOffSelected, SquareOffAllOffMarket, SquareOffAll_BFO,
        SquareOffBKTOrder, SquareOffBSECM, SquareOffNSECM, SquareOffOffMarket, SquareOffOne, SquareOffTrailSL, SquareOff_All_BSX,
        SquareOff_NF, SquareOff_NF_BFO, SquareUpBSE, Squreup, StagedCancelledOrderList, StagedFilledOrderList, StagedFilledVoidOrderList,
        SubChildAmendOrderList, SubChildPendingOrderList, SummarizedPendingAmendedOrderList, Summary, SwapOrderReport, Synchronize, TOA, TOQ,
        TradeAllocationList, TradeStats, TrailingStopLoss, Trailinghistory, TranscoLeadger, TreeViewCollapseAll, TreeViewExpand, TreeViewExpandAll,
        TreeViewRebind, TurnOver, VerifyDPtoMargin, ViewDetail, ViewDetails, ViewInformation, ViewLog, ViewNews,
        ViewOptionChain, ViewOrderDetails, ViewTokenPrice, ViewTradeDetails, VirtualCommodity, WindowCancel, WindowModify, Withdrawl,
        allorderstatus, alltrades, btn_DownloadReport, changelimit, changetoinvestment,
        changetriggerprice, changetrltrigger, details, exitorder, lesstomargin, margintodptransaction,
        modifyStopLossQuantity, rptOptBSECashToNSE, rptOptChange_Token, rptOptNSECashToBSE, rptOptNewOrderNotification, sqatmarket,
        /// <summary>
        /// trailingCnc is the last counted member; putting new counted members here, before the
        /// alias line, keeps every earlier value unchanged.
        /// </summary>
        squareoff_Cnc, squareoff_Mis, squareoff_Normal, squareoffselected, squareoffselected_Mis, trailingCnc,
        // Other names of members above; they stand last, so no member is numbered on from one of them.
        BackToDPSR = BacktoDPSR, Buy = BUY, SELL = Sell, SquareOffAllBKT = SquareOffAllBkt, SquareOff_All_BFO = SquareOffAll_BFO, Square_Off = SquareOff, addposition = AddPosition, cancel = Cancel, cancelAll = CancelAll, dptomargin = DPtoMargin, margintodp = MargintoDP, modify = Modify, modifyorder = ModifyOrder, squareoff = SquareOff, squareoffall = SquareOffAll
    }

    /// <summary>
    /// Report identifiers; None is 0 and the default, and the first block carries Description
    /// display text.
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

        /// <summary>
        /// A blank line has no effect on numbering, so Limit simply takes the next value after
        /// OrderDetails.
        /// </summary>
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
        /// <summary>
        /// From AccountPosition on, members carry no Description and count on from EMFColateral.
        /// </summary>
        AccountPosition, AccountView, AdminDetailedFill, AdminRep, AdminReport, AdvanceD, Advanced_OC, Advanced_Orders,
        AllCashDetailRepot, AllCashEMF, AllCashEMFToDP, AllCashOrderHistory, AllCashOrderList, AllCashSummaryReport, AllFNOOrderHistory, AllOrderStatus,
        AllOrders, AllOrdersLog, AllocatedReport, AtYourBestEquity, AuditTrailHistory, AuditTrailRealtime, BCNetPosition, BOAmended,
        BOBillSummary, BONDREPORT, BOPending, BOSOSAck, BackOfficeMessages, BankAccountLog, BasketFile,
        BillReport, Broker, Brokerage, CAH, CASHREPORT, CASH_DPSR, CASH_NET_POSITION, CASH_OBLIGATION,
        CASH_ORDER_BOOK, CDetails, CFSingleOrder, CLIENTCODEMASTER, COMMODITYREPORT, COMMODITY_LIMIT_STATEMENT, CO_Bracket_Order_List, CO_Bracket_Trade_List,
        CPnLSummary, CURRENCYREPORT, CURRENCY_LIMIT_STATEMENT, CallOptionturnover, Cancelled, Cash, CashAlertReport, CashCAReport,
        CashDPDetailsRptWindow, CashDPSRReport, CashDPSRRptWindow, CashDetailReport, CashEMFDetailsRptWindow, CashEMFToDpDetailsRptWindow, CashHoldingReport, CashIntradayLmtRptWindow,
        CashLedgerrptWindow, CashLimitSmtReport, CashLimitStatement, CashMTMReport, CashNetPosReport, CashNetPositionReport, CashNetPositions,
        CashObligationDate, CashObligationReport, CashOrderHistory, CashOrderList, CashOrderReport, CashOrderRptWindow, CashOrders,
        CashPosition, CashSRDetailsRptWindow, CashShareObligationReport, CashShareReport, CashSpeculativeReport, CashSpeculativeResultReport, CashSummaryReport, CashTradeReport,
        CashUnsettledRptwindow, Cashledger, ClientCashBankMissmatch, ClientMargin, ClientPositionMargin, ClientavalLimit, ClientavalLmt, ClosedOrderSummary,
        Collateral, CollateralLimit, ComLimitReport, CommLimitReport, Commodity, CommodityOrders, CommodityQuickTrade, ConvertAdvanceReport,
        ConvertEquityReport, CoverOrderReport, Currency, CurrencyLimitStmtReport, DER, DERIVATIVEREPORT, DERIVATIVES_ORDER,
        DISPLAY, DP, DPDetail, DPDetailReport, DPDetailsReport, DPHoldingReport, DPHoldings, DPReceivable,
        DPRpt, DPSR_ShareTrf_Report, DPSlipReport, DPStatus, DPToMarginStatus, DPTransferRequest, DP_InOut_Report,
        DPtoMargin, DailyLimitStatement, DealerBook, Deliveries, DeliveryInstruction, DematHistoryReport, DematHolding, DeriOrderReport,
        Derivative, DerivativeDetailReport, DerivativeMTMSummRpt, DerivativeNonExpPositionReport, DerivativeOrderBook, DerivativeOrderDetail, DerivativeTradeDetail,
        DerivativeTurnOver, DerivativeTurnOverReport, DerivativeULSummary, DerivativesNetPosition, DetailObligation, DpReport, DpSummary,
        DpToPledge, DpsrReport, DrawDownReport, DuplicateConfirmation, DuplicateSTT, DutyAndTaxes, EDIS2Details, EDISDetails,
        EDPSR, EMF, EMFCdslReport, EMFColateralReport, EMFColateralRpt, EMFCollateral, EMFDPTransaction, EMFDetail,
        EMFDetails, EMFDetailsReport, EMFDpReport, EMFHoldingReport, EMFHoldingRpt, EMFRpt, EMFToDP, EMFToDPDetail,
        EMFToDPDetails, EMFToDPRpt, EMFToDPTransferReport, EMFToDP_Report, EMFTransaction, EMF_Settle_Report, EMF_TO_DP_DETAILS_REPORT,
        ENet, ENewOrder, EOrder, ETradeConfirm, ETradeConfirmReport, ETradeOrderLog, ETwoLeg, EUnSet,
        EmfReport, EquityBackupDetails, EquityBondsNetPosition, EquityBondsQuickTrade, EquityCommodityLimit, EquityDPSR, EquityDerivativesLimit, EquityIntraday,
        EquityIntradayLimits, EquityNetPosition, EquityOrders, EquityPledge, EquityQuickTrades, EquityTradeBook, EquityUnsettledPos, ExcerciseAssignReport,
        ExcersieAssignment, FDNet, FNO, FNOOrderHistory, FOBackUpRestoreReport, FODetailsViewReport, FOFillsViewReport, FOMarginCalcRpt,
        FONetPositionReport, FOOpenPositionRptWindow, FOOrder, FOOrderReport, FOOrderRptWindow, FOULWiseMarginRpt, FO_SETTLEMENT_OBLIGATION, FO_TRADEDETAILS,
        FOrder, FOrderDetails, FTradeDetails, FUNDS, FUlTotMarginInUl, ForceCloseRpt, FundOrderLog, GOLDBONDREPORT,
        GainersNR, HeatMap, HistoricalOrderReport, HistoricalOrderTrailReport, Holding, ICORDrawDownReport, INTRADAY_SQUAREOFF_LIMIT, IPOBIDREPORT,
        IPOREPORT, ITWTriggered, Ignite, InSettlReport, IndicesGainersNR, IndicesLoserNR, Inquiry, InterTransferreport,
        IntraDayTrustLimitReport, IntradayLimitReport, IntradayLmt, IntradayLmtReport, Invalid, LIMIT_STATEMENT, Ledger,
        LimitReport, LimitSummaryReport, LimitUtilized, Limits, Login_LCT_Error, LoserNR, MCasting,
        MCastingCancel, MCastingCrossTrade, MCastingExercise, MCastingModifyCancel, MFREPORT, MF_NETPOSITION, MF_TRADEDETAILS, MODIFIED,
        MULTIPLEUSER, MXLimitstatement, MarginLedger, MarginPosition, MarginSold, MarginStatement, MarginSummary, MarginToDPReport,
        MarginToDPStatus, MarginToDPTransaction, MarginUtilization, Market, MarketPictureDerivativeReport, MarketPictureEquityReport, MgntPriceBooking, MocLimitStatement,
        MultipleOrderCash, NCCurrencyLimitRpt, NCDREPORT, NCFODerivativeOrderReport, NCFODerivativeTradeReport, NCFONetPositionRpt, NCFOOptExePosRpt, NCFOOrderReport,
        NCFORealisedPL, NCFOUnRealisedPL, NCFnoDrawDownReport, NCIntradayLimit, NCOrder, NCPartTradeReport, NCTrailReport, NC_COMMODITYCLOSEDPOS,
        NC_SETTLEMENT_OBLIGATION, NC_TRADEDETAILS, NETPOSITION, NETWORTH, NET_POSITION_REPORTS, NFNetPosition, NFOrder, NFOrderReport,
        NRqNewOrderBook, NRqNewTradeBook, NSE_DerivativeReport, NULL, NcCAPriceReport, NetLedgerReport,
        NetPosition4, NetPosition5, NetPositionCNC, NetPositionConversion_BOD, NetPositionDetail, NetPositionNF, NetPositionReport,
        NetPositionResultReport, NetPositionWithCharges, NetTradeRpt, NetTradeRptNF, NetTurnOverCash, NewOrderDetails, NfCOHLCReport,
        NoOfCustRptWindow, NoncoverorderReport, NormalLimit, OPENBO, ORDERREPORT, Obiligation, ObligatiRpt, Obligation,
        Obligationreport, Obligations, Old_PrivilegeConfig, OpenOrder, OrderBatchReport, OrderBook, OrderBookReports, OrderDetailsReport,
        OrderNewandAmend, OrderStatus, OrderStatusFO, OrderValueSummary, Orders, PERIODICREPORT, POSITIONS,
        /// <summary>
        /// Names in this run count positionally, like the rest of the counted block.
        /// </summary>
        PRO_Adviser2, PelralixClientCompeteOrderReport, PelralixClientMonthWiseBackOfficeReport, PelralixClientMonthWiseFrontOfficeReport, PelralixClientOrderBook, PendingOrder, PendingOrderRequestResponse, PendingOrders,
        PhysicalDematDetails, PlaceOrder, PlaceOrderEMFDeleteReport, PlaceOrderEMFInsertReport, PlaceOrderMultipleEquityReport, PledgeDepositHistory, PledgePoolAccounts, PledgeSummaryNew,
        Portfolio, PosAnalysisRpt, Position, PositionAnalysisReport, PositionMargin, PositionReport, PositionReportNF, PositionSummary,
        PositionSummaryReportSP, PostionAnalysisReport, PriceBooking, ProCashBankMissmatch, ProCorporateAction, ProMargin, ProStatement,
        ProforaOrderReport, RLV, RMSHolding, ReportHistoryWindow, Report_Bracket_Order_List, Report_Bracket_Trade_List, Report_Order_List, Report_Trade_List,
        ReportsRS, RnCACCLimitReport, RnCDPSR, RnCIntradayLimit, RnCMarginUtilisationReport, RnCNetCashPositionRpt, RnCNetTurnoverReport, RnCOUnSettledPos,
        RnCOrder, RnCOrderDetail, RnCTradeDetail, RnCTradeReport, RnCTrailDetails, RnfMarginUtilisationReport, RnfNFULWiseMarginReport, RnfNetPositionSummary,
        RnfNetPostionDetail, RnfNetTurnoverReport, RnfOrderDetail, RnfOrderSummary, RnfTMMargin, RnfULWiseMarginReport, RptFOrdUserReportBKTWindow, RptFOrdUserReportWindow,
        RqNewOrderBook, RqNewTradeBook, RqTradeHistory, RunningLedger, SCRIPALLOPRTION, SECURITYWISEINQ, SHARE_OBLIGATION, SLBMREPORT,
        SLTP, SLTP_Triggered, SRCdslReport, SRDetailsReport, SRRpt, SameORCashSalesReport,
        Sauda, ScripInfoDerivativeReport, ScripInfoEquityReport, Security, SecurityReport, SettPosition4, SettPosition5, Settlementamount,
        SettlementamountFO, ShareError, ShareMovementReport, ShareOblig, ShareObligatiRpt, ShareObligationReport, ShareObligations,
        Shareholding, SheruFunds, SingleOrderCash, Slump, SquareOffDetails, SquareOffReport, StatementOfAccount,
        StatusOn, SummaryReport, Surveillance, SwapOrderReport, TICKER_TURNOVER, TICKER_TURNOVERNF, TODAYTRADES, TRLDetails,
        TSLCancelOrders, TURNOVER_REPORT, TickByTick, Title, Top_Gainer, Trade, TradeAccBook,
        TradeBook, TradeBookDetailed, TradeBookNet, TradeBookSharewise, TradeBookSpn, TradeDetails, TradeDetailsReport, TradeHistory,
        TradeList, TradeReport, Trading, TrailingOrderDetails, TransferToClient, TransferToDefaultDPA, TriggerOrder,
        TurnOver, TurnOverDetail, UL, ULWiseMargin, ULWiseReport, UL_WISE_QTY_REPORT,
        UNSETTLED_POSITION, UlMargin, UlWise, UnSettledPosReport, Undefined, Unknown,
        UnsettledPositionReport, UtilizeDetail, Value, cDPHoldingWindow, cEMFDPWindow, cEMFWindow, cHoldingWindow,
        currencyLimitSmtReport, currencyTradeReport, eMFUnitReport, rptAddFundsReport, rptCashBidAsk, rptCashBidAskMF, rptCommodityLimitAccount, rptCurrencyLimitAccount,
        rptDisableTradingReport, rptExcAssignRpt, rptNETPositionReport, rptNetPosition, rptOpenFDPos, rptOrderBook, rptPositionAnalysis, rptPositionReport,
        rptSquareOffFDPos, rptTodayTrdFDPos, rptTradeBook, rptTradeBookCash, rptTradeBookMF,

        /// <summary>
        /// Aliases grouped at the end so none shifts the count: each shares its target's value,
        /// e.g. NetPosition and Net_Position both equal NETPOSITION, and NONE equals None (0).
        /// Parsing either spelling of a pair gives the same value.
        /// </summary>
        Bigtoinvest = BigtoInvest, CashNetPosition = CASH_NET_POSITION, CashObligation = CASH_OBLIGATION, CurrencyLimitStatement = CURRENCY_LIMIT_STATEMENT, DP_DETAILS_REPORT = DPDetailsReport, DerivativeReport = DERIVATIVEREPORT, DpDetails = DPDetails, EMF_DETAILS_REPORT = EMFDetailsReport, IntraDayLimit = IntradayLimit, LimitStatement = LIMIT_STATEMENT, NONE = None, NcCurLimit = NCCurLimit, NetPosition = NETPOSITION, Net_Position = NETPOSITION, OrderReport = ORDERREPORT, Positions = POSITIONS, SR_DETAILS_REPORT = SRDetailsReport, SR_Details_Report = SRDetailsReport, ShareObligation = SHARE_OBLIGATION, Statement_of_Account = StatementOfAccount, TickerTurnOver = TICKER_TURNOVER, Tradebook = TradeBook, TurnOverReport = TURNOVER_REPORT, Turnover = TurnOver, UlWiseMargin = ULWiseMargin, UnSettledPos = UnsettledPos, UnsettledPosition = UNSETTLED_POSITION, undefined = Undefined
    }

    /// <summary>
    /// TTNormal is 0 and so the default, not None.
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
        TTAPI,
        /// <summary>
        /// BO_BracketOrder through DELIVERY take 5 to 7 and NONE takes 8, so the alias None is also
        /// 8, not zero.
        /// </summary>
        BO_BracketOrder, CNC, DELIVERY, NONE, None = NONE
    }

    /// <summary>
    /// None is 0 and the default; the first block, None through SquareOffSelectTurn, runs 0 to 13.
    /// </summary>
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
        , SquareOffSelectTurn,
        ADMIN_REPORT, ActualInvoke, Add, AddToPosition, Admin, AdvanceModifyFromReport, AlertToTrade, BUY,
        Basket, BracketEdit, BtnLoad, Bulk, CD_OrderSM, CONFIRM, CallByNormal, Cancel,
        CancelAll, CancelAllAfter, CancelAllBefore, CancelByOrderComboBox, CancelOrder, CancelReplace, Click, ClickAction,
        CloseOrder, Combo, Convert, CopyOrder, Currency, DPSR, Default, DirectMode,
        EquityDerivative, EquityModify, ExchangeResponseCallBack, ExecuteFromReport, Fresh, FromChart, FromSmartSearch, FromSmartSearchForAddToPosition,
        FromSmartSearchForSquareOff, GridOrder, Group, GroupBuyOrder, GuiReport, Launch, LocalOrder, MODAMO,
        MODIFY, MTOrderPlacing, MainApp, Manual, MarginModify, MarketWatch, MassPopupSquareOff, MassSquareOff,
        /// <summary>
        /// Modify = MODIFY restarts counting, so ModifyFromReport takes MODIFY plus one, the value
        /// MTOrderPlacing already has.
        /// </summary>
        Modify = MODIFY, ModifyFromReport, ModifyImageOrder, ModifyOrder, ModifyOrderFromPendingRpt, ModifyOrderFromScrip, ModifyOrderMenu, ModifySwiped,
        /// <summary>
        /// NONE = None restarts the count at 0, so NORMAL becomes 1 (SquareOff's value), NSE 2
        /// (AddPosition's), NetPosition 3 (SellFromDPSR's), and so on; a switch cannot give such
        /// pairs separate cases.
        /// </summary>
        ModifyWindow, MultpleOrder, NONE = None, NORMAL, NSE, NetPosition, New, NewOrder,
        NewToExecution, Normal = NORMAL, OCOEdit, ORDERDETAILS, OnlyDerivative, Order, OrderBook, PALForm,
        PerformAction, PlaceOrder, PlaceTimerOrder, PopupOrder, PrintForm, ProcessAll, ProcessAllSequence, RefreshOrderReportOrder,
        RefreshPendingOrder, Registration, RepeatOrder, Revise, SELL, ScripDetailWindow, Sell = SELL, SeriesToExecution,
        /// <summary>
        /// SquareOFF and Squareoff both alias SquareOff (1), so Strategy becomes 2 and repeats
        /// AddPosition's value.
        /// </summary>
        Server, Square, SquareOFF = SquareOff, Squareoff = SquareOff, Strategy, Tick, TopBar, UpdatePrice,
        UserInvocked, atEngine, nTextBox, pAddButton
        
    }

    /// <summary>
    /// None is 0 and the default; only the next four members carry Description display text.
    /// </summary>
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
        EMF,
        AFTER_MARKET, BO, BOE, BSL, BTPlus, BTST, Bracket, BracketForward,
        BracketOrder, BtPosition, CASH, CD, CNC, CO, COMMODITYOPTION, CS,
        /// <summary>
        /// Cash = CASH restarts counting, so Commodities takes CASH plus one, the value CD already
        /// has.
        /// </summary>
        CarryForward, Cash = CASH, Commodities, Commodity, CurrencyMargin, D, DELIVERY, DLV,
        /// <summary>
        /// Delivery = DELIVERY has the same effect, so Derivative equals DLV.
        /// </summary>
        DS, Delivery = DELIVERY, Derivative, EDIS, ESGM, Equity, FUTOPT, Future,
        Futures, GTD, H, I, INTRADAY, Intraday = INTRADAY, LE, MARGIN,
        /// <summary>
        /// Mtf = MTF makes NORMAL equal MTFCNC.
        /// </summary>
        MAXCT, MIS, MTF, MTFCNC, MTFMIS, Margin = MARGIN, Mtf = MTF, NORMAL,
        /// <summary>
        /// Normal = NORMAL makes NormalFutureBuy equal NRML.
        /// </summary>
        NRML, Normal = NORMAL, NormalFutureBuy, NormalFutureSell, NormalOptionBuy, NormalOptionSell, NormalShares, NormalWithoutTrigger,
        OH, OPT, OT, Options, Positional, PowerTrader, ROBO, SHO,
        SMARTF1, SPL, STBT, Simple, VAIBHAV, termininfo,
        /// <summary>
        /// The last line counts on from termininfo.
        /// </summary>
        PlanWithBO, DematDelivery, TimeTrigger, PNCA, NormalIntraday, Compulsory_Delivery
    }

    /// <summary>
    /// Implicit values from 0; gridOrderReport is the default.
    /// </summary>
    public enum OrderReportGrids
    {
        gridOrderReport
        , grdFullyExecuted
        ,grdOthers,
        ChildOrderExecuted, ChildOrderPending, Executed, gridBracketInOrder, gridBracketPending, gridBracketTraded
    }

    public enum OrderPriceType
    {
        /// <summary>
        /// Limit is 0 and the default; all six values are positional.
        /// </summary>
        Limit,Market,
        Normal, Trigger, Price, TriggerPrice
    }

    /// <summary>
    /// IsRequestPending is 0 and IsRequested counts to 1; the rest are written out.
    /// </summary>
    public enum ReportRequest
    {
        IsRequestPending = 0,
        IsRequested,
        Completed = 2, DOWNLOADING = 3, Downloaded = 4, Exists = 5, Generated = 6, GetReferences = 7, InProgress = 8, Instance = 9,
        /// <summary>
        /// No and Yes alias NO (11) and YES (12), so each pair compares equal.
        /// </summary>
        NBFC_SuperUser = 10, NO = 11, No = NO, YES = 12, Yes = YES
    }

    /// <summary>
    /// Stored as short with written-out codes that are not contiguous: after SELL at 2, the margin
    /// and short-sell members sit at 11, 12, 22 and 32. Description holds a short letter code per
    /// member, empty for None (0).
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
    /// InProcess is 0 and the default; the first eleven members run 0 to 10 in order.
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
        NotSentToExch,
        /// <summary>
        /// AllOrders onward count on from 11, making COMPLETE 17.
        /// </summary>
        AllOrders, AmoPending, AtTrigger, Awaited, Booked, CANCELPENDING, COMPLETE, CancellationPending,
        /// <summary>
        /// Complete = COMPLETE (17) restarts counting, so Completed becomes 18, equal to
        /// CancellationPending.
        /// </summary>
        CancelledByExchange, CancelledFromBackoffice, Complete = COMPLETE, Completed, Confirmed, Deleted, ExchangeSuccess, Executed,
        Executed_Closed, ExecutionPending, GTCGTD, HoldWaitAck, MODIFYPENDING, MODIFY_CONFIRMED, ModificationPending, Modified,
        NearlyExecuted, New, None, OPEN, OPENPENDING, ORDERTOBESENT, ORDER_ACCEPTED, ORDER_FREEZE,
        /// <summary>
        /// Open = OPEN makes OpenNotTraded equal OPENPENDING, the member right after OPEN.
        /// </summary>
        Open = OPEN, OpenNotTraded, OrderCancelledAtExchange, OrderConfirmAtExchange, OrderConfirmPutOnHold, OrderPendingAtExchange, OrderSuspendedInsufficientBalance, OrderSuspendedInsufficientQuantity,
        Orderconfirmation, PARTIALLY_CHANGED, PARTIALLY_TRADED, PartFilled, PartialBuy, PartialComplete, PartialExecuted, PartialExecutedPendingInOrderbook,
        /// <summary>
        /// PartiallyTraded = PARTIALLY_TRADED makes PartiallyTradedPending equal PartFilled, which
        /// follows PARTIALLY_TRADED.
        /// </summary>
        PartialExecution, PartialFilled, PartialSell, PartiallyComplete, PartiallyConfirmed, PartiallyExecuted, PartiallyExecuting, PartiallyTraded = PARTIALLY_TRADED,
        /// <summary>
        /// PendingReleased is set to PartiallyExecuted + 1, which is also PartiallyExecuting's
        /// counted value, so the two compare equal; Placed and later count on from there.
        /// </summary>
        PartiallyTradedPending, PendingReleased = PartiallyExecuted + 1, Placed, Queued, QueuedInOrderbook, Received, RejectedByExchange,
        RejectedFromBackoffice, Requested, RevNew, Sent, SentToExchange, Sqr_Off, StoplossModify, TRADE_CONFIRMED,
        /// <summary>
        /// Traded, after TradeConfirmed = TRADE_CONFIRMED, equals TRIGGERPENDING, and
        /// WaitModifyAck, after TriggerPending = TRIGGERPENDING, equals TradedCancelled.
        /// </summary>
        TRIGGERPENDING, TradeConfirmed = TRADE_CONFIRMED, Traded, TradedCancelled, TriggerPending = TRIGGERPENDING, WaitModifyAck, WaitingForOpen, WaitingForUser, Partially_Executed
    }

    #region New Additions

    /// <summary>
    /// eNotRequested is 0 and the default.
    /// </summary>
    public enum MFAuthAccepted
    {
        eNotRequested
, eAccepted
, eNotAccepted,
        Accepted, Failure, PendingTurn, True
    }

    /// <summary>
    /// eMFMarketWatchWindow is 0 and the default; all values are positional.
    /// </summary>
    public enum MFAccessInvoke
    {
        eMFMarketWatchWindow,
        eMFReport,
        CreateOrder, MFReports, OrderMFItem, Report
    }

    #endregion New Additions

    /// <summary>
    /// Level1 to Level4 take 0 to 3. TTModules tags its members with these levels through the
    /// TTModule attribute's Level property.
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
        /// B through SMP take 0 to 6, the same values the same names have in OrderTradeTypeNew, so
        /// a cast between the two enums keeps those seven names.
        /// </summary>
        B, BM, S, SM, SS, BMP, SMP,
        /// <summary>
        /// Buy = BUY is followed by C, which is simply the next value after BUY, so no value
        /// repeats here.
        /// </summary>
        Auction, Auto, BNormal, BO, BSE, BSEFO_OPT, BUY, Buy = BUY,
        C, CashBuy, CashSale, Confirm, D, Delivery, DeliveryBuy, DeliverySale,
        ExitPosition, Intraday, M, MISBuy, MISCoverOrderBuy, MISCoverOrderSell, MISSell, NEW,
        NFBRACBUYCNC, NFBRACBUYCURRENCYPNCA, NFBRACBUYNCNC, NFBRACSELLCNC, NFBRACSELLCURRENCYPNCA, NFBRACSELLNCNC, NFBRACSELLSAM, NSE,
        NSEFO_FUT_Spread, NSEFO_OPT, None, NormalBuy, NormalBuyForCvrOrder, NormalSell, NormalSellForCvrOrder, P,
        PlanBuy, PlanSale, Pledge, R, RolledOver, SAM, SAMBuy, SAMSale,
        /// <summary>
        /// Sell = SELL makes ShortSell equal SNormal, the member right after SELL.
        /// </summary>
        SAMSell, SAMSellCM, SCO, SELL, SNormal, Sell = SELL, ShortSell, SquareOff,
        StopLossBuy, StopLossOrderBuy, StopLossOrderSell, StopLossSell, W, X, Z
    }
    public enum OrderTradeTypeNew
    {
        /// <summary>
        /// Adds EMFB (7) and EMFS (8) after the seven shared with OrderTradeType.
        /// </summary>
        B, BM, S, SM, SS, BMP, SMP, EMFB, EMFS
    }

    /// <summary>
    /// Stored as short, and every value is written out from 0 to 25 with no gaps, so reordering
    /// members keeps their numbers.
    /// </summary>
    public enum InstrumentType : short
    {
        None = 0,
        FI = 1,
        FS = 2,
        OI = 3,
        OS = 4,
        FUTIRF = 5,
        FUTCUR = 6,
        OPTCUR = 7,
        CM = 8, CUR = 9, Currency = 10, Derivative = 11, EQ = 12, FUTCOM = 13, FUTIDX = 14, FUTSTK = 15,
        Futures = 16, INDEX = 17, Instrument = 18, ToUpper = 19, cFUTCUR = 20, cFUTIDX = 21, cFUTSTK = 22, cOPTCUR = 23,
        cOPTIDX = 24, cOPTSTK = 25
    }

    /// <summary>
    /// None is -1, so default(RecommendedSource) is Messenger (0), not None.
    /// </summary>
    public enum RecommendedSource
    {
        None = -1,
        Messenger,
        Research,
        /// <summary>
        /// Research counts to 1, leaving 2 unused, and IGNITE below aliases Ignite (3); from ADQ
        /// on, values are written out up to 42.
        /// </summary>
        Ignite = 3,
        ATC = 4,
        ADQ = 5, APIOrder = 6, Advisor = 7, Advisory = 8, BestIndia = 9, CONDITIONAL = 10, CashTrader = 11, ChartTrading = 12,
        Client = 13, ClientExe = 14, Customer = 15, Default = 16, Direct = 17, GTD = 18, GlobalMarketWatch = 19, GlobalMarketWatchBOPlaceFresh = 20,
        IGNITE = Ignite, Iclick = 21, IgniteBuy = 22, MISReports = 23, MarketToday = 24, NA = 25, OCOSOrder = 26, ORDER_SOURCE_TEAM = 27,
        PDS = 28, PelralixAppSpecific = 29, PelralixIgnite = 30, Plan = 31, RAState = 32, RECO = 33, RemoteTrading = 34, ResearchIgnite = 35,
        SMS = 36, Screener = 37, Self = 38, TH = 39, UNKNOWN = 40, Web = 41, Alerts = 42
    }

    /// <summary>
    /// Pending is 0 and so the default; the first four members carry Description display text, and
    /// from 4 on the values are written out.
    /// </summary>
    public enum OrderGroup
    {
        [Description("Pending")]
        Pending = 0,
        [Description("Fully Executed")]
        FullyExecuted,
        [Description("Others")]
        Others,
        [Description("None")]
        None,
        ALL_ORDER = 4, All = 5, CLOSED_ORDER = 6, Client = 7, Closed = 8, Company = 9, Equity = 10, Executed = 11,
        Group = 12, NotSet = 13, OPEN_ORDER = 14, Open = 15
    }

    /// <summary>
    /// Every value is set by hand with gaps (0, 1, 3, 5 and so on), with no positional numbering,
    /// so a new member needs its own number.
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

    /// <summary>
    /// TrackInProcess is 0 and the default; all values are positional.
    /// </summary>
    public enum OrderTrackStatus
    {
        TrackInProcess,
        TrackCompleted,
        TrackCancelled,
        Acknowledged, Delivered, Forward, Invalid, Modify, ModifyPending, None, Open,
        Pending, PendingCancel, PendingModify, RMS_OrderId_Generated, RebookPending, RegularOrder, Rejected, Sent,
        SquareOff, Track, TrackStatusClosed, TrackStatusLocked, Trigger
    }

    /// <summary>
    /// The first five names are WMI class names; Win32_OperatingSystem is 0 and the default.
    /// </summary>
    public enum SysParameter
    {
        Win32_OperatingSystem,
        Win32_Processor,
        Win32_PhysicalMemory,
        Win32_VideoController,
        Win32_LogicalDisk,
        ACMAINTFILENO
    }

    /// <summary>
    /// NEW is 0 and the default.
    /// </summary>
    public enum ReqStatus
    {
        NEW, MODIFY, CANCEL, None,
        Failed, Rejected, Released, Releasing, Sent, Success
    }

    /// <summary>
    /// Market is 0 and the default; Percentage = PERCENTAGE makes PercentageTSL equal POINTS.
    /// </summary>
    public enum TSLStatergy
    {
        [Description("Market Price")]
        Market,
        [Description("When Price Reach")]
        PriceReach,
        Case1, Fixed, GreaterThan, LesserThan, NTSL, None, NotApplicable, PERCENTAGE,
        POINTS, Percentage = PERCENTAGE, PercentageTSL, Point, Regular, TSL, Trailing, Value,
        WithOrder
    }

    /// <summary>
    /// OpenBracketOrder is 0 and the default; True and False here are ordinary members, unrelated
    /// to bool.
    /// </summary>
    public enum PlanWindow
    {
        OpenBracketOrder,
        CreatePlan,
        Cancel,
        AMO, BothOpen, Break, CLOSE, CPFailed, CPNotInstalled, CPOpened, Create,
        EtOrMtf, FO, False, Mtf, NotSet, Null, Open1, Open2,
        OrderPlan, PRE, PlaceOrder, Save, Selected, True, UnSelected, UpdateOrder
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
         ActivateOTP,
        /// <summary>
        /// The summary covers positions 0 to 4; ClassicOrNormalLogin takes 5.
        /// </summary>
        ClassicOrNormalLogin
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
        /// <summary>
        /// VALIDATEPBDNT is 3 and ACTIVATEOTP is 4, beyond the three values listed in the summary.
        /// </summary>
        VALIDATEPBDNT,
        ACTIVATEOTP
    }
}
