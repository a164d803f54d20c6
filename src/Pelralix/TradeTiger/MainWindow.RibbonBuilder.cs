/*
 * Builds the main window's whole visual tree in code: a ribbon of tabs, groups, buttons and menus,
 * a help pane beside the tabs, a docking workspace and a status bar. InitializeComponent creates
 * every control through the small factory helpers at the end, which attach whatever click or
 * drop-down handler they are given. It nests controls with AddItems, which returns its parent, so
 * each tab is written as one nested expression. Assignment expressions inside those calls store in
 * the internal fields the controls that other code needs to reach. The handlers are MainWindow
 * methods, and many of them are shared by several controls on different tabs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MessageBoard;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The ribbon tabs, in the order they are added to ribbonMain. ResearchTab is inserted
        /// after tabTradingPlatforms, and the local tabLinks after tabSettings. tabAdditional is
        /// created with no groups.
        /// </summary>
        internal RibbonTab tabHome, tabMarketWatch, tabStrategy, tabAmiBroker, tabAdvanceOptionChain, tabReports, tabTools,
            tabNews, tabTradingPlatforms, tabMutualFund, tabSettings, tabChart, tabIgnite, tabAdvancedIgnite,
            tabXltCalls, tabTradeHunter, tabInvestor, tabScannerTools, tabAdditional, tabHelp;

        /// <summary>
        /// Only groups that code must reach after construction are stored here. Groups created
        /// inline inside an AddItems call are never kept in a field.
        /// </summary>
        internal RibbonGroup grpHomeLayout, grpHomeOrders, grpHomeHelp, grpHomeDemo, grpHomePortfolio, grpHomeMarketView,
            grpHomeOta, grpHomeAtc, grpHomeWhatsNew, grpHomeNps, grpHomeApi;
        internal RibbonGroup grpOptionChain, grpSmartOption, grpMarketWatchHelp, grpMarketWatchDemo, grpActionRequired;
        internal RibbonGroup AmibLearn, RGAOCLearn;
        /// <summary>
        /// grpReportsHelp is added to the Reports tab as an empty group with no items.
        /// </summary>
        internal RibbonGroup grpEquityReports, grpDerivativeReports, grpCurrencyReports, grpCommodityReports, grpAdminReports,
            grpTaxReport, RGCapGainRpts, RGCustomerAnalytics, grpReportsHelp, grpReportsDemo, RGLearnRpts;
        internal RibbonGroup grpToolsScanner, grpToolsScan, grpToolsMentor, grpTradeAlert, grpToolsHelp, grpToolsDemo;
        internal RibbonGroup RGNewsLearn, grpNewsDemo, grpApi, grpExcel, grpAmibroker, grpAoc;
        internal RibbonGroup grpResearchCalls, grpResearchWatch, grpStrategyWatch, grpCommodityCallWatch, grpStockIdeas,
            grpCurrencyResearch, grpResearchDisclaimer;
        internal RibbonGroup grpMutualFund1, grpMutualFund2, grpMutualFund3, grpMutualFund4, grpMutualFund5,
            grpMutualFundWatch, grpMutualFundHelp;
        /// <summary>
        /// grpSettingsHelp is added to the Settings tab as an empty group, in the same way as
        /// grpReportsHelp.
        /// </summary>
        internal RibbonGroup grpSettingsUpdates, grpSettingsHelp, grpSettingsDemo, RGSLearn, grpSupport, grpSupportOrders,
            grpSupportHelp, grpChartDemo;
        /// <summary>
        /// grpIgniteInfo and grpIgniteNotice each hold a single TextBlock (txtIgniteInfo,
        /// txtIgniteNotice) instead of buttons.
        /// </summary>
        internal RibbonGroup grpIgnitePlans, grpIgnitePlanner, grpIgniteOrders, grpIgniteInfo, grpIgniteNotice,
            grpIgniteMentor, grpIgniteTools, grpIgniteScanner, grpIgniteMentorLearn;
        internal RibbonGroup grpAdvancedPlans, grpAdvancedPlanner, grpAdvancedRelativeStrength, grpAdvancedScanner,
            grpAdvancedIvScanner, grpAdvancedInfo, grpAdvancedTradeReport, grpAdvancedDownload, grpAdvancedVideos;
        /// <summary>
        /// grpCaveatScanner and grpCaveatScannerExtra each hold one button, and both buttons use
        /// ToolsCeveatScanner_Click.
        /// </summary>
        internal RibbonGroup grpXltCalls, grpXltScanner, grpTradeHunter, grpCaveatScanner, grpCaveatScannerExtra,
            grpInvestor, grpScannerTools;
        internal RibbonGroup grpHelpDemo, grpHelpOrders, grpHelpServices, grpHelpAbout, grpHelpWhatsNew, rbnHelpLearn,
            grpTroubleShoot, grpAccountClosure, RGGeneratePin, grpTotp, grpDdpi, grpAccountUpdates;

        internal RibbonButton btnLogIn, btnLogOff, btnExit, btnHomeMarketWatch, btnHomeStgyMarketWatch, btnHomeChart,
            btnHomeAdvancedWatchList, btnHomeScanner, btnHomeHotList, btnHomeMessenger, btnSaveLayout, btnLoadLayout,
            btnHomeFunds, btnHomeFeedbacks, btnHomeRemoteSupport, btnHomeLearn, btnHomeChatWithUs, btnHomeGeneral,
            btnHomeVideos, btnHomeWhatsNew, btnPortfolio, btnOta, btnWhatsNew, btnNps, btnApiForum, btnApiHelpDemo;
        internal RibbonButton btnAddScrip, btnSaveScrip, btnMarketWatchOptions, btnAllIndices, btnWorldIndices,
            btnOptionChain, btnSmartOption, btnAggregateOi, btnMarketDepth, btnMarketWatchChart, btnProperties,
            btnContract, btnScripMargin, btnPriceAlert, btnExport, btnOptionCalculator, btnGridLine, btnShortcut,
            btnFontIncrease, btnFontDecrease, btnMarketWatchGeneral, btnMarketWatchVideos, btnMarketWatchWhatsNew,
            btnActionRequired;
        internal RibbonButton btnNewStgyMarketWatch, btnAddCombination, btnSaveStgyScrip, btnLoadStgyScrip,
            btnStrategySetting, btnStrategyMonitor;
        internal RibbonButton btnStartAmiBroker, btnAddScriptList, btnOrderManagement, btnTradeExecutionScenarios,
            btnAtcLiveTraining, btnAmibrokerLearn;
        internal RibbonButton btnAdvanceOptionChain, btnPortfolioGreekWatch, btnAocOptionCalculator, btnSpanCalculator,
            btnGreeksSettings, btnAocLearn;
        internal RibbonButton btnNetPosition, btnLimitStatement, btnDspr, btnDpDetails, btnDpToMargin, btnEmfHoldings,
            btnEmfCollateral, btnEmfDashBoard, btnEdisBulkReport, btnEmfPortfolio, btnDerivativeTurnOver,
            btnCurrencyTurnOver, btnCommodityTurnOver, btnAdminReport, btnTransaction, btnTaxReport, btnCapGainReports,
            btnCustomerAnalytics, btnLearnReports;
        internal RibbonButton btnStockView, btnToolsChart, btnToolsAdvancedWatchList, btnToolsScanner, btnToolsHotList,
            btnToolsMessenger, btnToolsPortfolio, btnBulkOrder, btnAdvBulkOrder, btnTopTraded, btnBest20, btnWorst20,
            btnOneClickFilters, btnToolsPriceAlert, btnToolsOptionCalculator, btnToolsSpanCalculator, btnPatternFinder,
            btnToolsQuickAccess, btnAnalystScanner, btnScannerHelp, btnToolsMentor, btnTradeAlert, btnToolsGeneral,
            btnToolsWhatsNew;
        internal RibbonButton btnNews, btnFna, btnEw, btnCorporateActions, btnMacro, btnIpo, btnNewsLearn;
        internal RibbonButton btnApiActivation, btnApi, btnExcelActivation, btnExcel, btnAmibrokerActivation,
            btnAmibroker, btnAmibrokerLiveTraining, btnAocActivation, btnAoc;
        internal RibbonButton btnGenerateCalls, btnTodayCall, btnResearchWatch, btnStrategyWatch, btnCommodityCallWatch,
            btnStockIdeas, btnTopPicks, btnCurrencyFundamental, btnCurrencyTechnical, btnResearchReport1,
            btnResearchReport2, btnResearchReport3, btnResearchReport4, btnResearchReport5, btnResearchReport6,
            btnResearchPerformance, btnLegendsSettings, btnLegendsSettingsExtra, btnResearchDisclaimer,
            btnNewsAndEvents, btnCorpAction, btnEarnings, btnBrokerReport, btnNewsSettings;
        /// <summary>
        /// btnMutualFund01 to btnMutualFund20 all use rbMF_Click. So does one more button in
        /// grpMutualFund5 that is not stored in a field, making 21 buttons with one handler that
        /// differ only by sender.
        /// </summary>
        internal RibbonButton btnMutualFund01, btnMutualFund02, btnMutualFund03, btnMutualFund04, btnMutualFund05,
            btnMutualFund06, btnMutualFund07, btnMutualFund08, btnMutualFund09, btnMutualFund10, btnMutualFund11,
            btnMutualFund12, btnMutualFund13, btnMutualFund14, btnMutualFund15, btnMutualFund16, btnMutualFund17,
            btnMutualFund18, btnMutualFund19, btnMutualFund20, btnMfBlankWindow, btnMfSave, btnMfAddScheme,
            btnMfGridLines, btnMfExport, btnMfColumnSettings, btnMfChart, btnMfGeneral, btnMfVideos, btnMfWhatsNew;
        internal RibbonButton btnUserSettings, btnGraphSettings, btnOrderSettings, btnShortCuts, btnCheckUpdates,
            btnScripMaster, btnMarketStatus, btnUpdationProcedure, btnImport, btnSettingsLearn;
        internal RibbonButton btnCorporateAction, btnLinksFunds, btnDaringInfoKit, btnDerivativeDigest,
            btnDaringDerivative, btnLinksMutualFund, btnExchangeNse, btnExchangeBse, btnExchangeMcx, btnNseVar,
            btnBseVar, btnMcxSx, btnNsdl, btnSebi, btnRbi, btnCdsl, btnFundamentals, btnAnnouncements, btnSupportNews,
            btnSupportUpdationProcedure, btnCheckConnection, btnThreadMonitor, btnDataLog, btnSupportGeneral,
            btnSupportVideos, btnSupportWhatsNew;
        internal RibbonButton btnNewChart, btnChartChangeScrip, btnFormatIndicator, btnChartText, btnChartSymbol,
            btnRemoveAllTools, btnFormatTool, btnDataWindow, btnDataListing, btnResetCorporateAction,
            btnPreviousCloseLine, btnPreviousOpenLine, btnPreviousHighLine, btnPreviousLowLine, btnTickAvgLine,
            btnFormatChart, btnChartGraphSettings, btnChartShortCuts;
        internal RibbonButton btnMentorScreen, btnTradeReport, btnIgniteRelativeStrength, btnTradeCalculator,
            btnTradeJournal, btnIgnitePortfolioGreekWatch, btnIgniteAdvanceOptionChain, btnIgniteMentor;
        internal RibbonButton btnAdvancedRelativeStrength, btnAdvancedIvScanner, btnAdvancedControlledTradeReport,
            btnDownloadOtaInfoFile, btnXltRelativeStrength, btnLevelHunter, btnCaveatScanner, btnCaveatScannerExtra,
            btnInvestorRelativeStrength, btnInvestorEducation, btnPeBand, btnEps, btnMis, btnScannerRelativeStrength;
        internal RibbonButton btnHelpChatWithUs, btnHelpTellAFriend, btnHelpFaceBook, btnHelpRemoteSupport, btnDemo,
            btnHelpWhatsNew, btnHelpLearn, btnTroubleShoot, btnDownloadAddOn, btnDownloadVcpp, btnAccountClosure,
            btnGenerateTPin, btnActiveTotp, btnDdpi;
        internal RibbonButton btnFeedback, btnTellAFriend, btnFaceBook, btnFeelItSayItCamera, btnLockUnLock,
            btnHideUnHide;

        /// <summary>
        /// Each tab that offers order entry gets its own set of five Offer/Bid split buttons,
        /// because a WPF element can have only one parent. In every set, a split button's own click
        /// and its first menu item share one handler, such as HOffer_Click, and the second item
        /// calls the Market variant, such as HMarket_Click. The order of the five differs between
        /// tabs.
        /// </summary>
        internal RibbonSplitButton sbtnRemoveLayout, sbtnHomeOffer, sbtnHomeBid, sbtnHomeBidSam, sbtnHomeOfferBm,
            sbtnHomeBidSm;
        internal RibbonSplitButton sbtnNewMarketWatch, sbtnLoadScrip, sbtnRemoveScrip, sbtnSnapToExcel,
            sbtnMarketWatchOffer, sbtnMarketWatchOfferBm, sbtnMarketWatchBidSam, sbtnMarketWatchBid,
            sbtnMarketWatchBidSm, sbtnSnapToExcelOrder, sbtnRemoveStgyScrip;
        internal RibbonSplitButton sbtnEquityOrders, sbtnDerivativeOrders, sbtnCurrencyOrders, sbtnCommodityOrders,
            sbtnReportsOffer, sbtnReportsOfferBm, sbtnReportsBidSam, sbtnReportsBid, sbtnReportsBidSm;
        internal RibbonSplitButton sbtnDynamicOneClickFilters, sbtnTickQuery, sbtnActionWatch, sbtnHeatMap,
            sbtnNewScan, sbtnToolsOffer, sbtnToolsOfferBm, sbtnToolsBidSam, sbtnToolsBid, sbtnToolsBidSm;
        internal RibbonSplitButton sbtnMfLoad, sbtnMfRemove, sbtnSettingsOffer, sbtnSettingsOfferBm,
            sbtnSettingsBidSam, sbtnSettingsBid, sbtnSettingsBidSm;
        internal RibbonSplitButton sbtnCompany, sbtnIpo, sbtnCheckConnection, sbtnSupportOffer, sbtnSupportOfferBm,
            sbtnSupportBidSam, sbtnSupportBid, sbtnSupportBidSm;
        internal RibbonSplitButton sbtnChartOffer, sbtnChartBid, sbtnChartBidSam, sbtnChartOfferBm, sbtnChartBidSm;
        /// <summary>
        /// sbtnPositionSizePlanner and sbtnXltPositionSizePlanner share both their click and
        /// DropDownOpened handlers, while the Advanced planner has its own pair. In each planner,
        /// the first two menu items get no handler in InitializeComponent; only the ControlTraders
        /// item does.
        /// </summary>
        internal RibbonSplitButton sbtnPositionSizePlanner, sbtnAdvancedPositionSizePlanner, sbtnVideoTools,
            sbtnXltPositionSizePlanner;
        internal RibbonSplitButton sbtnHelpOffer, sbtnHelpBid, sbtnHelpBidSam, sbtnHelpOfferBm, sbtnHelpBidSm;

        /// <summary>
        /// mbtnNse, mbtnBse, mbtnMcx and the chart period, indicator, advanced-options, chart-type
        /// and mouse-pointer buttons are built with NewMenuButton. Their DropDownOpened handler
        /// therefore runs each time the menu opens. The other menu buttons here have no handler of
        /// their own.
        /// </summary>
        internal RibbonMenuButton mbtnLoadLayout, mbtnNse, mbtnBse, mbtnExchangeMore1, mbtnExchangeMore2, mbtnMcx,
            mbtnSnapHelp, mbtnVoiceLogger, mbtnToolsMarket, mbtnToolsView, mbtnToolsScanner, mbtnToolsScan1,
            mbtnToolsScan2, mbtnToolsLearn, mbtnChartSave, mbtnChartLoad, mbtnChartPeriod, mbtnIndicators,
            mbtnAdvancedOptions, mbtnChartType, mbtnMousePointer, mbtnDrawingTools, mbtnZoom, mbtnHitList,
            mbtnIgniteScanner, mbtnAdvancedScanner, mbtnXltCalls, mbtnXltScanner, mbtnTradeHunter, mbtnScannerTools;

        /// <summary>
        /// The four theme items and six language items have twins on the Settings tab
        /// (mniSettingsBlack and so on). Each twin uses the same handler, for example Black_Click.
        /// </summary>
        internal RibbonMenuItem mniHomeBlack, mniHomeBlue, mniHomeOrange, mniHomeSilver, mniHomeEnglish,
            mniHomeGujarathi, mniHomeHindi, mniHomeMalayalam, mniHomeMarathi, mniHomeTamil, mniRemoveLayout,
            mniRemoveAllLayout, mniHomeAppreciation, mniHomeEnhancement, mniHomeQuery, mniHomeChatWithUs;
        internal RibbonMenuItem mniHomeOffer, mniHomeMarket, mniHomeBid, mniHomeMarketBid, mniHomeBidSam,
            mniHomeMarketSam, mniHomeOfferBm, mniHomeMarketBm, mniHomeBidSm, mniHomeMarketSm;
        internal RibbonMenuItem mniWhatsNewDemo, mniHomeOneClickFilterDemo, mniHomeSnapToExcelDemo,
            mniFeelItSayItDemo, mniWorldIndicesDemo, mniResearchDemo, mniConditionalOrderDemo, mniHomeAmibrokerDemo,
            mniHomeAocDemo, mniPreMarket, mniMarketUpdate, mniMarketOutlook, mniCommodityCurrencyUpdate,
            mniSpecialVideo;
        internal RibbonMenuItem mniLoadMarketWatch, mniGroupMarketWatch, mniRemoveScrip, mniRemoveAllScrip,
            mniSnapToExcel, mniLoadSnap;
        internal RibbonMenuItem mniMarketWatchOffer, mniMarketWatchMarket, mniMarketWatchOfferBm,
            mniMarketWatchMarketBm, mniMarketWatchBidSam, mniMarketWatchMarketSam, mniMarketWatchBid,
            mniMarketWatchMarketBid, mniMarketWatchBidSm, mniMarketWatchMarketSm;
        internal RibbonMenuItem mniMarketWatchDemo, mniBuyDemo, mniSellDemo, mniMoreOrderDemo, mniBasicChartDemo,
            mniChartToolsDemo, mniChartStudyDemo, mniBracketOrderDemo, mniGtdOrderDemo, mniSnapToExcelOrder,
            mniLoadSnapOrder, mniSnapHelpDemo, mniViewDemo, mniViewLearn, mniRemoveStgyScrip, mniRemoveAllStgyScrip;
        internal RibbonMenuItem mniAmiBrokerTabHelpInfo, mniAmiBrokerTabHelpDemo, mniAmiBrokerTabAddStrategy,
            mniAmiBrokerTabLinkAmiBroker, mniAocTabHelpInfo, mniAocTabHelpDemo, mniAocTabPortfolioGreeks,
            mniAocTabNewGreeks, mniAocTabWisPo;
        internal RibbonMenuItem mniEquityPending, mniEquityFullyExecuted, mniEquityPartlyExecuted, mniEquityInProcess,
            mniEquityCancelled, mniEquityFreezed, mniEquityExpired, mniEquityRejected, mniEquityTriggered,
            mniEquityAfterHour, mniCashObligation, mniShareObligation, mniSrDetails, mniIntradayLimit,
            mniUnsettledPosition, mniInterestReport, mniLedgerReport, mniDetailedCollateralReport,
            mniDetailedHoldingReport;
        internal RibbonMenuItem mniDerivativePending, mniDerivativeFullyExecuted, mniDerivativePartlyExecuted,
            mniDerivativeInProcess, mniDerivativeCancelled, mniDerivativeFreezed, mniDerivativeRejected,
            mniDerivativeTriggered, mniUtiliseMargin, mniExerciseAssign, mniPositionAnalysis;
        internal RibbonMenuItem mniCurrencyPending, mniCurrencyFullyExecuted, mniCurrencyPartlyExecuted,
            mniCurrencyInProcess, mniCurrencyCancelled, mniCurrencyFreezed, mniCurrencyRejected, mniCurrencyTriggered,
            mniCurrencyUtiliseMargin, mniCurrencyLimitStatement;
        internal RibbonMenuItem mniCommodityPending, mniCommodityFullyExecuted, mniCommodityPartlyExecuted,
            mniCommodityInProcess, mniCommodityCancelled, mniCommodityFreezed, mniCommodityRejected,
            mniCommodityTriggered, mniCommodityUtiliseMargin, mniCommodityLimitStatement;
        internal RibbonMenuItem mniNseBse, mniVoiceLoggerNse, mniVoiceLoggerBse, mniNseFoBseFo, mniNseFo, mniBseFo,
            mniNseMcxCurrency, mniNseCurrency, mniMcxCurrency, mniMcxFoNcdexFo, mniMcxFo, mniNcdexFo;
        internal RibbonMenuItem mniReportsOffer, mniReportsMarket, mniReportsOfferBm, mniReportsMarketBm,
            mniReportsBidSam, mniReportsMarketSam, mniReportsBid, mniReportsMarketBid, mniReportsBidSm,
            mniReportsMarketSm, mniOrderbookPositionDemo, mniModifyCancelDemo, mniReportTypes;
        internal RibbonMenuItem mniDynamicOneClickFilters, mniDynamicFilterOption2, mniDynamicFilterOption3,
            mniTickQuery1, mniTickQuery2, mniTickQuery3, mniActionWatch1, mniActionWatch2, mniActionWatch3,
            mniToolsEquity, mniToolsDerivative, mniToolsCommodity, mniViewAllIndices, mniViewMyDpStocks,
            mniToolsScannerNew, mniToolsScannerEdit, mniNewScan, mniEditScan;
        internal RibbonMenuItem mniToolsOffer, mniToolsMarket, mniToolsOfferBm, mniToolsMarketBm, mniToolsBidSam,
            mniToolsMarketSam, mniToolsBid, mniToolsMarketBid, mniToolsBidSm, mniToolsMarketSm;
        internal RibbonMenuItem mniSetPriceAlertDemo, mniBasicFilterDemo, mniToolsOneClickFilterDemo,
            mniToolsSnapToExcelDemo, mniLayoutScripListDemo, mniOptionCalculatorDemo, mniSpanCalculatorDemo,
            mniTickerDemo, mniHeatMapDemo, mniDynamicFilterDemo, mniTradeFromExcelDemo, mniPredefinedOrderQtyDemo;
        internal RibbonMenuItem mniApiHelpInfo, mniApiHelpDemo, mniExcelHelpInfo, mniExcelHelpDemo,
            mniAmibrokerHelpInfo, mniAmibrokerHelpDemo, mniAmibrokerAddStrategy, mniAmibrokerLink, mniAocHelpInfo,
            mniAocHelpDemo, mniAocPortfolioGreeks, mniAocNewGreeks, mniAocWisPo;
        internal RibbonMenuItem mniMfRemove, mniMfRemoveAll, mniMfRemoveOther;
        internal RibbonMenuItem mniSettingsBlack, mniSettingsBlue, mniSettingsOrange, mniSettingsSilver,
            mniSettingsEnglish, mniSettingsGujarathi, mniSettingsHindi, mniSettingsMalayalam, mniSettingsMarathi,
            mniSettingsTamil;
        internal RibbonMenuItem mniSettingsOffer, mniSettingsMarket, mniSettingsOfferBm, mniSettingsMarketBm,
            mniSettingsBidSam, mniSettingsMarketSam, mniSettingsBid, mniSettingsMarketBid, mniSettingsBidSm,
            mniSettingsMarketSm, mniUserSettingsDemo, mniGraphSettingsDemo, mniShortcutsDemo,
            mniPredefinedOrderQtySettingsDemo;
        internal RibbonMenuItem mniCompany, mniCompanyInfo, mniScripMarginInfo, mniWebOrderPlacement,
            mniTermsAndConditions, mniExchangeLinkNse, mniExchangeLinkBse, mniExchangeLinkMcx, mniForthComingIpo;
        internal RibbonMenuItem mniPreSession, mniSebiMandate, mniMergedInOut, mniSubmissionDocuments,
            mniDaysSquareOff, mniChangeProfile, mniBrokerageStructure, mniTradableScrips, mniSettlementCycle,
            mniDigitalContractNotes, mniPenaltyInsufficientMargin, mniResFundMovements, mniCircularPeriodicCall,
            mniIntroductionToFramework, mniScores, mniRiskDisclosure, mniTermsConditions, mniOnlineDisputeLink;
        internal RibbonMenuItem mniSupportOffer, mniSupportMarket, mniSupportOfferBm, mniSupportMarketBm,
            mniSupportBidSam, mniSupportMarketSam, mniSupportBid, mniSupportMarketBid, mniSupportBidSm,
            mniSupportMarketSm;
        internal RibbonMenuItem mniChartSave, mniChartTemplateSave, mniChartSaveFile, mniChartSaveImage, mniChartLoad,
            mniChartTemplateLoad;
        /// <summary>
        /// All fifteen indicator items are wired to mnuWPFChartMovingAvg_Click, so only the sender
        /// tells one from another.
        /// </summary>
        internal RibbonMenuItem mniIndicator01, mniIndicator02, mniIndicator03, mniIndicator04, mniIndicator05,
            mniIndicator06, mniIndicator07, mniIndicator08, mniIndicator09, mniIndicator10, mniIndicator11,
            mniIndicator12, mniIndicator13, mniIndicator14, mniIndicator15;
        internal RibbonMenuItem mniVolumePlus, mniWeightedAverage, mniDeliveryPercentage, mniOpenInterest,
            mniVolatility, mniPutCallRatio, mniChartPolyLine, mniChartBar, mniChartCandleStick, mniChartLine,
            mniHeikinAshi, mniRenkoChart, mniEnhancedCandlestick, mniTracker, mniCrossHair;
        internal RibbonMenuItem mniTrendLine, mniFreeLine, mniFibonacciExtension, mniRetracementLine, mniVerticalLine,
            mniHorizontalLine, mniPitchFork, mniPencil, mniFibonacciFan, mniFibonacciArc, mniMeasure,
            mniFibonacciTime, mniRectangleBox;
        internal RibbonMenuItem mnuWPFChartZoomIn, mnuWPFChartZoomOut, mnuWPFChartZoomBox, mniChartDateRange,
            mnuWPFChartZoomReset;
        internal RibbonMenuItem mniChartOffer, mniChartMarket, mniChartBid, mniChartMarketBid, mniChartBidSam,
            mniChartMarketSam, mniChartOfferBm, mniChartMarketBm, mniChartBidSm, mniChartMarketSm;
        internal RibbonMenuItem mniTradingFromCharts, mniChartingTools, mniChartBook, mniAlertToTrade,
            mniNewIndicators;
        internal RibbonMenuItem mniSamplePlans, mniBlankTemplates, mniPositionSizePlanner1, mniPositionSizePlanner2,
            mniControlTraders, mniHitListWatch, mniHitListUpdate, mniCoreStrategyReview, mniLessonFromPros,
            mniLiveSession, mniRecordedClass, mniReferenceMaterial, mniIgniteScannerNew, mniIgniteScannerEdit;
        internal RibbonMenuItem mniAdvancedSamplePlans, mniAdvancedBlankTemplates, mniAdvancedPositionSizePlanner1,
            mniAdvancedPositionSizePlanner2, mniAdvancedControlTraders, mniAdvancedScannerNew, mniAdvancedScannerEdit;
        /// <summary>
        /// The ten video items in sbtnVideoTools all share rbVideoTool_Click, and the split button
        /// itself has no click handler.
        /// </summary>
        internal RibbonMenuItem mniVideoTool01, mniVideoTool02, mniVideoTool03, mniVideoTool04, mniVideoTool05,
            mniVideoTool06, mniVideoTool07, mniVideoTool08, mniVideoTool09, mniVideoTool10;
        internal RibbonMenuItem mniXltPositionSizePlanner1, mniXltPositionSizePlanner2, mniXltControlTraders,
            mniXltCallsWatch, mniXltCallPerformance, mniManagementDashboard, mniXltScannerNew, mniXltScannerEdit;
        internal RibbonMenuItem mniTradingIdea, mniTradeHunterPerformance, mniStockDoItYourself,
            mniStockFollowYourBroker, mniInvestorStockIdeas, mniInvestorOrderWindow, mniScannerToolsNew,
            mniScannerToolsEdit;
        internal RibbonMenuItem mniHelpAppreciation, mniHelpEnhancement, mniHelpQuery, mniHelpChatWithUs,
            mniTrackMyTicket;
        internal RibbonMenuItem mniHelpOffer, mniHelpMarket, mniHelpBid, mniHelpMarketBid, mniHelpBidSam,
            mniHelpMarketSam, mniHelpOfferBm, mniHelpMarketBm, mniHelpBidSm, mniHelpMarketSm;
        internal RibbonMenuItem mniAnnualIncomeUpload, mniDormancyReactivation, mniKycUpdate,
            mniFeedbackAppreciation, mniFeedbackEnhancement, mniFeedbackQuery, mniFeedbackChatWithUs;

        /// <summary>
        /// The chart period gallery is the only item of mbtnChartPeriod. Its SelectionChanged event
        /// is wired to rgChart_SelectionChanged.
        /// </summary>
        internal RibbonGallery galleryChartPeriod;
        /// <summary>
        /// The seventeen items sit in one RibbonGalleryCategory, and InitializeComponent gives them
        /// no content or handlers.
        /// </summary>
        internal RibbonGalleryItem rgiChartPeriod01, rgiChartPeriod02, rgiChartPeriod03, rgiChartPeriod04,
            rgiChartPeriod05, rgiChartPeriod06, rgiChartPeriod07, rgiChartPeriod08, rgiChartPeriod09,
            rgiChartPeriod10, rgiChartPeriod11, rgiChartPeriod12, rgiChartPeriod13, rgiChartPeriod14,
            rgiChartPeriod15, rgiChartPeriod16, rgiChartPeriod17;

        internal Image imgChartSymbol;
        /// <summary>
        /// chkIsControlEnvironment is created and wired to chkIsControlEnvironment_Click before
        /// tabIgnite is built. It has to exist first because it is added as the last item of
        /// grpIgniteTools.
        /// </summary>
        internal CheckBox chkIsControlEnvironment;
        internal TextBlock txtIgniteInfo, txtIgniteNotice, txtAdvancedInfo, txtClientListLabel;
        /// <summary>
        /// txtCustomerInfo sits in the help pane beside cmbPBClientList. Its KeyDown uses
        /// cmbPBClientList_KeyDown, the handler the combo box attaches to PreviewKeyDown. It also
        /// has its own PreviewKeyDown and focus handlers.
        /// </summary>
        internal TextBox txtCustomerInfo;

        internal Grid gridWorkspace;
        internal ToolWindowContainer toolWindowContainer;
        /// <summary>
        /// toolWindowMain is the first item of toolWindowContainer, ahead of
        /// MessageBoardToolwindow.
        /// </summary>
        internal ToolWindow toolWindowMain;
        /// <summary>The dock site of the IPO and macro events panes, beside the tool windows.</summary>
        internal DockSite dockSiteIPO;
        /// <summary>
        /// Its content is a vertical StackPanel with messageBoardControl above
        /// researchMessageControl.
        /// </summary>
        internal ToolWindow MessageBoardToolwindow;
        internal MessageBoardControl messageBoardControl;
        internal ResearchMessageControl researchMessageControl;
        /// <summary>
        /// The nine status blocks run left to right in the bottom row. txtStatusBar9 holds a
        /// hyperlink to ChatWithUs_Click, and txtLearn, wrapped in borderLearn, holds one to
        /// HomeLearn_Click_1.
        /// </summary>
        internal TextBlock txtStatusBar1, txtStatusBar2, txtStatusBar3, txtStatusBar4, txtStatusBar5, txtStatusBar6,
            txtStatusBar7, txtStatusBar8, txtStatusBar9, txtLearn, txtNotificationTitle, txtNotificationMessage;
        internal Border borderLearn;
        /// <summary>
        /// gridNotification defines no rows or columns, so the title, the message and
        /// popupNotification all share its single cell and overlap.
        /// </summary>
        internal Grid gridNotification;
        /// <summary>
        /// The popup's child is itemsNotification, and the popup sits inside gridNotification in
        /// the status panel.
        /// </summary>
        internal Popup popupNotification;
        internal ItemsControl itemsNotification;

        /// <summary>
        /// Window events are wired first, then the tabs are built one expression each. The build
        /// order matters. galleryChartPeriod is built before tabChart, and chkIsControlEnvironment
        /// before tabIgnite, because each is then passed as an item. Neither may be added a second
        /// time, since a WPF element with a logical parent cannot join another. One AddItems call
        /// puts all tabs into ribbonMain, fixing their on-screen order. The help pane becomes
        /// HelpPaneContent. The root grid has three rows: the ribbon and status panel size to
        /// content (Auto), and gridWorkspace takes the remaining height. Inside it, dockSiteMain
        /// wraps a SplitContainer holding the tabbed MDI workspace, the tool windows and
        /// dockSiteIPO, in that order.
        /// </summary>
        public void InitializeComponent()
        {
            Closing += Window_Closing;
            Loaded += Window_Loaded;
            MouseMove += Window_MouseMove;

            ribbonMain = new Ribbon();
            ribbonMain.SizeChanged += ribbon1_SizeChanged;

            tabHome = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    btnLogIn = NewButton(LogIn_Click),
                    btnLogOff = NewButton(LogOff_Click),
                    btnExit = NewButton(ExitBtn_Click)),
                AddItems(new RibbonGroup(),
                    btnHomeMarketWatch = WithClone(NewButton(HomeMarketWatch_Click)),
                    btnHomeStgyMarketWatch = WithClone(NewButton(HomeStgyMarketWatch_Click)),
                    btnHomeChart = WithClone(NewButton(HomeChart_Click)),
                    btnHomeAdvancedWatchList = NewButton(HomeAdvancedWatchList_Click),
                    btnHomeScanner = NewButton(HomeScanner_Click),
                    btnHomeHotList = NewButton(HomeHotList_Click),
                    btnHomeMessenger = NewButton(HomeMessenger_Click)),
                AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniHomeBlack = NewMenuItem(Black_Click),
                        mniHomeBlue = NewMenuItem(Blue_Click),
                        mniHomeOrange = NewMenuItem(Orange_Click),
                        mniHomeSilver = NewMenuItem(Silver_Click)),
                    AddItems(new RibbonMenuButton(),
                        mniHomeEnglish = NewMenuItem(EnglishMenu_Click),
                        mniHomeGujarathi = NewMenuItem(GujarathiMenu_Click),
                        mniHomeHindi = NewMenuItem(HindiMenu_Click),
                        mniHomeMalayalam = NewMenuItem(MalayalamMenu_Click),
                        mniHomeMarathi = NewMenuItem(MarathiMenu_Click),
                        mniHomeTamil = NewMenuItem(TamilMenu_Click))),
                grpHomeLayout = AddItems(new RibbonGroup(),
                    btnSaveLayout = NewButton(SaveLayout1_Click),
                    mbtnLoadLayout = AddItems(new RibbonMenuButton(),
                        btnLoadLayout = NewButton(LoadLayout1_Click)),
                    sbtnRemoveLayout = AddItems(NewSplitButton(RemoveLayout_Click),
                        mniRemoveLayout = NewMenuItem(RemoveLayout_Click),
                        mniRemoveAllLayout = NewMenuItem(RemoveallLayout_Click))),
                AddItems(new RibbonGroup(),
                    btnHomeFunds = NewButton(Funds_Click),
                    btnHomeFeedbacks = NewButton(Feedbacks_Click),
                    btnHomeRemoteSupport = NewButton(RemoteSupport_Click),
                    btnHomeLearn = NewButton(HomeLearn_Click),
                    AddItems(new RibbonMenuButton(),
                        mniHomeAppreciation = NewMenuItem(Appreciation_Click),
                        mniHomeEnhancement = NewMenuItem(Enhancement_Click),
                        mniHomeQuery = NewMenuItem(Query_Click),
                        mniHomeChatWithUs = NewMenuItem(ChatWithUs_Click)),
                    btnHomeChatWithUs = NewButton(ChatWithUs_Click)),
                grpHomeOrders = AddItems(new RibbonGroup(),
                    sbtnHomeOffer = AddItems(NewSplitButton(HOffer_Click),
                        mniHomeOffer = NewMenuItem(HOffer_Click),
                        mniHomeMarket = NewMenuItem(HMarket_Click)),
                    sbtnHomeBid = AddItems(NewSplitButton(HBid_Click),
                        mniHomeBid = NewMenuItem(HBid_Click),
                        mniHomeMarketBid = NewMenuItem(HMarketBid_Click)),
                    sbtnHomeBidSam = AddItems(NewSplitButton(HBidSAM_Click),
                        mniHomeBidSam = NewMenuItem(HBidSAM_Click),
                        mniHomeMarketSam = NewMenuItem(HMarketSAM_Click)),
                    sbtnHomeOfferBm = AddItems(NewSplitButton(HOfferBM_Click),
                        mniHomeOfferBm = NewMenuItem(HOfferBM_Click),
                        mniHomeMarketBm = NewMenuItem(HMarketBM_Click)),
                    sbtnHomeBidSm = AddItems(NewSplitButton(HBidSM_Click),
                        mniHomeBidSm = NewMenuItem(HBidSM_Click),
                        mniHomeMarketSm = NewMenuItem(HMarketSM_Click))),
                grpHomeHelp = AddItems(new RibbonGroup(),
                    btnHomeGeneral = NewButton(HGeneral_Click),
                    btnHomeVideos = NewButton(HVideos_Click),
                    btnHomeWhatsNew = NewButton(HWhatsNew_Click)),
                grpHomeDemo = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniWhatsNewDemo = NewMenuItem(mnuWatsNewDemo_Click),
                        mniHomeOneClickFilterDemo = NewMenuItem(mnuOneClickFiltrDemo_Click),
                        mniHomeSnapToExcelDemo = NewMenuItem(mnusnap2ExlDemo_Click),
                        mniFeelItSayItDemo = NewMenuItem(mnuFeelitsayitdemo_Click),
                        mniWorldIndicesDemo = NewMenuItem(mnuWrldIndcsDemo_Click),
                        mniResearchDemo = NewMenuItem(mnuResrchDemo_Click),
                        mniConditionalOrderDemo = NewMenuItem(mnuCndOrderBracketDemo_Click),
                        mniHomeAmibrokerDemo = NewMenuItem(rmnuitmAmibrokerHelpDemo_Click),
                        mniHomeAocDemo = NewMenuItem(rmnuitmAOCHelpDemo_Click))),
                grpHomePortfolio = AddItems(new RibbonGroup(),
                    btnPortfolio = NewButton(rbtPort_Click)),
                grpHomeMarketView = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniPreMarket = NewMenuItem(mnuPreMark_Click),
                        mniMarketUpdate = NewMenuItem(mnuMarkUpdate_Click),
                        mniMarketOutlook = NewMenuItem(mnuMakOutlook_Click),
                        mniCommodityCurrencyUpdate = NewMenuItem(mnuComCurUpdate_Click),
                        mniSpecialVideo = NewMenuItem(mnuSpVideo_Click))),
                grpHomeOta = AddItems(new RibbonGroup(),
                    btnOta = NewButton(rbtnOTA_Click)),
                grpHomeAtc = AddItems(new RibbonGroup(),
                    NewButton(rbATC_Click)),
                grpHomeWhatsNew = AddItems(new RibbonGroup(),
                    btnWhatsNew = NewButton(rbtWhatsNew_Click)),
                grpHomeNps = AddItems(new RibbonGroup(),
                    btnNps = NewButton(rbtNPS_Click)),
                grpHomeApi = AddItems(new RibbonGroup(),
                    btnApiForum = NewButton(rbApiForum_Click),
                    btnApiHelpDemo = NewButton(rbngrpAPIHelpDemo_Click)));

            tabMarketWatch = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    sbtnNewMarketWatch = AddItems(NewSplitButton(NewMarketWatch_Click),
                        mniLoadMarketWatch = NewMenuItem(lMarketWatch_Click),
                        mniGroupMarketWatch = NewMenuItem(GMarketWacth_Click)),
                    btnAddScrip = WithClone(NewButton(AddScrip_Click)),
                    btnSaveScrip = NewButton(SaveScrip_Click),
                    sbtnLoadScrip = NewSplitButton(LoadScrip_Click),
                    sbtnRemoveScrip = AddItems(NewSplitButton(RemoveScrip_Click),
                        mniRemoveScrip = new RibbonMenuItem(),
                        mniRemoveAllScrip = new RibbonMenuItem()),
                    btnMarketWatchOptions = new RibbonButton()),
                AddItems(new RibbonGroup(),
                    mbtnNse = NewMenuButton(NSE_DropDownOpened),
                    mbtnBse = NewMenuButton(BSE_DropDownOpened),
                    mbtnExchangeMore1 = new RibbonMenuButton(),
                    mbtnExchangeMore2 = new RibbonMenuButton(),
                    mbtnMcx = NewMenuButton(MCX_DropDownOpened),
                    btnAllIndices = WithClone(NewButton(AllIndices_Click)),
                    btnWorldIndices = WithClone(NewButton(WorldIndices_Click))),
                grpOptionChain = AddItems(new RibbonGroup(),
                    btnOptionChain = WithClone(NewButton(OptionChain_Click))),
                grpSmartOption = AddItems(new RibbonGroup(),
                    btnSmartOption = WithClone(NewButton(SmartOption_Click)),
                    btnAggregateOi = WithClone(NewButton(rbAggregateOI_Click))),
                AddItems(new RibbonGroup(),
                    btnMarketDepth = NewButton(MarketDepth_Click),
                    btnMarketWatchChart = NewButton(HomeChart_Click),
                    btnProperties = NewButton(Properties_Click),
                    btnContract = NewButton(Contract_Click),
                    btnScripMargin = NewButton(ScriptMargin_Click),
                    btnPriceAlert = WithClone(NewButton(PriceAlert_Click)),
                    btnExport = WithClone(NewButton(Export_Click)),
                    sbtnSnapToExcel = WithClone(AddItems(NewSplitButton(SnapToExcel_Click),
                        mniSnapToExcel = NewMenuItem(SnapToExcel_Click),
                        mniLoadSnap = NewMenuItem(mnuitmLoadSnap_Click))),
                    btnOptionCalculator = WithClone(NewButton(OptionCalcualto_Click)),
                    btnGridLine = NewButton(GridLine_Click),
                    btnShortcut = NewButton(Shortcut_Click),
                    btnFontIncrease = NewButton(FontIncrease_Click),
                    btnFontDecrease = NewButton(FontDecrease_Click)),
                AddItems(new RibbonGroup(),
                    sbtnMarketWatchOffer = AddItems(NewSplitButton(HOffer_Click),
                        mniMarketWatchOffer = NewMenuItem(HOffer_Click),
                        mniMarketWatchMarket = NewMenuItem(HMarket_Click)),
                    sbtnMarketWatchOfferBm = AddItems(NewSplitButton(HOfferBM_Click),
                        mniMarketWatchOfferBm = NewMenuItem(HOfferBM_Click),
                        mniMarketWatchMarketBm = NewMenuItem(HMarketBM_Click)),
                    sbtnMarketWatchBidSam = AddItems(NewSplitButton(HBidSAM_Click),
                        mniMarketWatchBidSam = NewMenuItem(HBidSAM_Click),
                        mniMarketWatchMarketSam = NewMenuItem(HMarketSAM_Click)),
                    sbtnMarketWatchBid = AddItems(NewSplitButton(HBid_Click),
                        mniMarketWatchBid = NewMenuItem(HBid_Click),
                        mniMarketWatchMarketBid = NewMenuItem(HMarketBid_Click)),
                    sbtnMarketWatchBidSm = AddItems(NewSplitButton(HBidSM_Click),
                        mniMarketWatchBidSm = NewMenuItem(HBidSM_Click),
                        mniMarketWatchMarketSm = NewMenuItem(HMarketSM_Click))),
                grpMarketWatchHelp = AddItems(new RibbonGroup(),
                    btnMarketWatchGeneral = NewButton(HGeneral_Click),
                    btnMarketWatchVideos = NewButton(HVideos_Click),
                    btnMarketWatchWhatsNew = NewButton(HWhatsNew_Click)),
                grpMarketWatchDemo = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniMarketWatchDemo = NewMenuItem(mnuMWDemo_Click),
                        mniBuyDemo = NewMenuItem(mnuBuyDemo_Click),
                        mniSellDemo = NewMenuItem(mnuSellDemo_Click),
                        mniMoreOrderDemo = NewMenuItem(mnuMorOrderDemo_Click),
                        mniBasicChartDemo = NewMenuItem(mnuBascChartDemo_Click),
                        mniChartToolsDemo = NewMenuItem(mnuChartToolsDemo_Click),
                        mniChartStudyDemo = NewMenuItem(mnuChartStdyDemo_Click),
                        mniBracketOrderDemo = NewMenuItem(mnuBktOrdrStpLossDemo_Click),
                        mniGtdOrderDemo = NewMenuItem(mnuGTDOrderDemo_Click))),
                grpActionRequired = AddItems(new RibbonGroup(),
                    btnActionRequired = NewButton(rbnbtnActReq_Click),
                    sbtnSnapToExcelOrder = WithClone(AddItems(NewSplitButton(SnapToExcelOrder_Click),
                        mniSnapToExcelOrder = NewMenuItem(SnapToExcelOrder_Click),
                        mniLoadSnapOrder = NewMenuItem(mnuitmLoadSnapOrder_Click))),
                    mbtnSnapHelp = AddItems(new RibbonMenuButton(),
                        mniSnapHelpDemo = NewMenuItem(rbngrpSnapHelpDemo_Click),
                        mniViewDemo = NewMenuItem(mnuViewDemo_Click),
                        mniViewLearn = NewMenuItem(mnuViewLearn_Click))));

            tabStrategy = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    btnNewStgyMarketWatch = NewButton(NewStgyMarketWatch_Click),
                    btnAddCombination = NewButton(AddCombination_Click),
                    btnSaveStgyScrip = NewButton(SaveStgyScrip_Click),
                    btnLoadStgyScrip = NewButton(LoadStgyScrip_Click),
                    sbtnRemoveStgyScrip = AddItems(new RibbonSplitButton(),
                        mniRemoveStgyScrip = NewMenuItem(MnuitmRemovestgyScrip_Click),
                        mniRemoveAllStgyScrip = NewMenuItem(RemoveAllStgyScrip_Click)),
                    btnStrategySetting = NewButton(StrategySetting_Click),
                    btnStrategyMonitor = NewButton(StrategyMonitor_Click)));

            tabAmiBroker = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    btnStartAmiBroker = NewButton(StartAmiBroker_Click),
                    btnAddScriptList = NewButton(AddScriptList_click),
                    btnOrderManagement = NewButton(OrderManagement_click),
                    btnTradeExecutionScenarios = NewButton(TradeExecutionscenarios_Click),
                    btnAtcLiveTraining = NewButton(ATCLivetraining_Click),
                    AddItems(new RibbonMenuButton(),
                        mniAmiBrokerTabHelpInfo = NewMenuItem(rmnuitmAmibrokerHelpInfo_Click),
                        mniAmiBrokerTabHelpDemo = NewMenuItem(rmnuitmAmibrokerHelpDemo_Click),
                        mniAmiBrokerTabAddStrategy = NewMenuItem(rmnuitmAmibrokerHowTAddStgy_Click),
                        mniAmiBrokerTabLinkAmiBroker = NewMenuItem(rmnuitmAmibrokerHowToLnkAB_Click))),
                AmibLearn = AddItems(new RibbonGroup(),
                    btnAmibrokerLearn = NewButton(AmibrLearn_Click)));

            tabAdvanceOptionChain = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    btnAdvanceOptionChain = NewButton(AdvanceOptionChain_Click),
                    btnPortfolioGreekWatch = NewButton(PortfolioGreekWatch_Click),
                    btnAocOptionCalculator = NewButton(OptionCalculator_Click),
                    btnSpanCalculator = NewButton(SpanCalculator_Click),
                    btnGreeksSettings = NewButton(GreeksSettings_Click),
                    AddItems(new RibbonMenuButton(),
                        mniAocTabHelpInfo = NewMenuItem(rmnuitmAOCHelpInfo_Click),
                        mniAocTabHelpDemo = NewMenuItem(rmnuitmAOCHelpDemo_Click),
                        mniAocTabPortfolioGreeks = NewMenuItem(rmnuitmAOCHowTVPFG_Click),
                        mniAocTabNewGreeks = NewMenuItem(rmnuitmAOCHowTNG_Click),
                        mniAocTabWisPo = NewMenuItem(rmnuitmAOCWisPO_Click))),
                RGAOCLearn = AddItems(new RibbonGroup(),
                    btnAocLearn = NewButton(AOCLearn_Click)));

            tabReports = AddItems(new RibbonTab(),
                grpEquityReports = AddItems(new RibbonGroup(),
                    sbtnEquityOrders = AddItems(NewSplitButton(ROrders_Click),
                        mniEquityPending = NewMenuItem(RCPending_Click),
                        mniEquityFullyExecuted = NewMenuItem(RCFullyExecuted_Click),
                        mniEquityPartlyExecuted = NewMenuItem(RCPartlyExecuted_Click),
                        mniEquityInProcess = NewMenuItem(RCInProcess_Click),
                        mniEquityCancelled = NewMenuItem(RCCancelled_Click),
                        mniEquityFreezed = NewMenuItem(RCFreezed_Click),
                        mniEquityExpired = NewMenuItem(RCExpired_Click),
                        mniEquityRejected = NewMenuItem(RCRejected_Click),
                        mniEquityTriggered = NewMenuItem(RCTriggered_Click),
                        mniEquityAfterHour = NewMenuItem(RCAfterHour_Click)),
                    btnNetPosition = NewButton(RNetPosition_Click),
                    btnLimitStatement = NewButton(RLimitStatement_Click),
                    btnDspr = NewButton(RDSPR_Click),
                    btnDpDetails = NewButton(RDPDetails_Click),
                    AddItems(new RibbonMenuButton(),
                        mniCashObligation = NewMenuItem(RCashObligation_Click),
                        mniShareObligation = NewMenuItem(RShareObligation_Click),
                        mniSrDetails = NewMenuItem(RSRDetails_Click),
                        mniIntradayLimit = NewMenuItem(RIntradayLimit_Click),
                        mniUnsettledPosition = NewMenuItem(RUnsettledPosition_Click)),
                    btnDpToMargin = NewButton(RDPtoMargin_Click),
                    btnEmfHoldings = NewButton(REMFHoldings_Click),
                    btnEmfCollateral = NewButton(REMFCollateral_Click),
                    btnEmfDashBoard = NewButton(REMFDashBoard_Click),
                    btnEdisBulkReport = NewButton(REDISBulkReport_Click),
                    AddItems(new RibbonMenuButton(),
                        mniInterestReport = NewMenuItem(RInterestReport_Click),
                        mniLedgerReport = NewMenuItem(RLedgerReport_Click),
                        mniDetailedCollateralReport = NewMenuItem(RDetailedCollReport_Click),
                        mniDetailedHoldingReport = NewMenuItem(RDetailedHoldingReport_Click)),
                    btnEmfPortfolio = NewButton(REMFPortfolio_Click)),
                grpDerivativeReports = AddItems(new RibbonGroup(),
                    sbtnDerivativeOrders = AddItems(NewSplitButton(RDOrders_Click),
                        mniDerivativePending = NewMenuItem(RDPending_Click),
                        mniDerivativeFullyExecuted = NewMenuItem(RDFullyExecuted_Click),
                        mniDerivativePartlyExecuted = NewMenuItem(RDPartlyExecuted_Click),
                        mniDerivativeInProcess = NewMenuItem(RDInProcess_Click),
                        mniDerivativeCancelled = NewMenuItem(RDCancelled_Click),
                        mniDerivativeFreezed = NewMenuItem(RDFreezed_Click),
                        mniDerivativeRejected = NewMenuItem(RDRejected_Click),
                        mniDerivativeTriggered = NewMenuItem(RDTriggered_Click)),
                    btnDerivativeTurnOver = NewButton(RTurnOver_Click),
                    AddItems(new RibbonMenuButton(),
                        mniUtiliseMargin = NewMenuItem(RUtiliseMargin_Click),
                        mniExerciseAssign = NewMenuItem(RExerciseAssign_Click),
                        mniPositionAnalysis = NewMenuItem(RPositionAnalysis_Click))),
                grpCurrencyReports = AddItems(new RibbonGroup(),
                    sbtnCurrencyOrders = AddItems(NewSplitButton(RCuOrders_Click),
                        mniCurrencyPending = NewMenuItem(RCurPending_Click),
                        mniCurrencyFullyExecuted = NewMenuItem(RCurFullyExecuted_Click),
                        mniCurrencyPartlyExecuted = NewMenuItem(RCurPartlyExecuted_Click),
                        mniCurrencyInProcess = NewMenuItem(RCurInProcess_Click),
                        mniCurrencyCancelled = NewMenuItem(RCurCancelled_Click),
                        mniCurrencyFreezed = NewMenuItem(RCurFreezed_Click),
                        mniCurrencyRejected = NewMenuItem(RCurRejected_Click),
                        mniCurrencyTriggered = NewMenuItem(RCurTriggered_Click)),
                    btnCurrencyTurnOver = NewButton(RCurTurnOver_Click),
                    AddItems(new RibbonMenuButton(),
                        mniCurrencyUtiliseMargin = NewMenuItem(RCurUtiliseMargin_Click),
                        mniCurrencyLimitStatement = NewMenuItem(RCurLimitStatement_Click))),
                grpCommodityReports = AddItems(new RibbonGroup(),
                    sbtnCommodityOrders = AddItems(NewSplitButton(RCOrders_Click),
                        mniCommodityPending = NewMenuItem(RComPending_Click),
                        mniCommodityFullyExecuted = NewMenuItem(RComFullyExecuted_Click),
                        mniCommodityPartlyExecuted = NewMenuItem(RComPartlyExecuted_Click),
                        mniCommodityInProcess = NewMenuItem(RComInProcess_Click),
                        mniCommodityCancelled = NewMenuItem(RComCancelled_Click),
                        mniCommodityFreezed = NewMenuItem(RComFreezed_Click),
                        mniCommodityRejected = NewMenuItem(RComRejected_Click),
                        mniCommodityTriggered = NewMenuItem(RComTriggered_Click)),
                    btnCommodityTurnOver = NewButton(RCTurnOver_Click),
                    AddItems(new RibbonMenuButton(),
                        mniCommodityUtiliseMargin = NewMenuItem(RCUtiliseMargin_Click),
                        mniCommodityLimitStatement = NewMenuItem(RCLimitStatement_Click))),
                grpAdminReports = AddItems(new RibbonGroup(),
                    btnAdminReport = WithClone(NewButton(AdminReport_Click)),
                    mbtnVoiceLogger = AddItems(new RibbonMenuButton(),
                        mniNseBse = NewMenuItem(RbnMnuItmNSEBSE_Click),
                        mniVoiceLoggerNse = NewMenuItem(RbnmnuItmVoiceLoggerNSE_Click),
                        mniVoiceLoggerBse = NewMenuItem(RbnmnuItmVoiceLoggerBSE_Click),
                        mniNseFoBseFo = NewMenuItem(RbnmnuItmNSEFoBSEFo_Click),
                        mniNseFo = NewMenuItem(RbnmnuItmNSEFO_Click),
                        mniBseFo = NewMenuItem(RbmmnuItmBSEFO_Click),
                        mniNseMcxCurrency = NewMenuItem(RbnmnuItmNSEMCXCURR_Click),
                        mniNseCurrency = NewMenuItem(RbnmnuItmNSECURR_Click),
                        mniMcxCurrency = NewMenuItem(RbnmnuItmMCXCURR_Click),
                        mniMcxFoNcdexFo = NewMenuItem(RbnmnuItmMCXFoNCDEXFo_Click),
                        mniMcxFo = NewMenuItem(RbnmnuItmMCXFo_Click),
                        mniNcdexFo = NewMenuItem(RbnmnuItmNCDEXFo_Click)),
                    btnTransaction = WithClone(NewButton(RTransaction_Click))),
                grpTaxReport = AddItems(new RibbonGroup(),
                    btnTaxReport = NewButton(TaxRpt_Click)),
                RGCapGainRpts = AddItems(new RibbonGroup(),
                    btnCapGainReports = NewButton(RBCapGainRpts_Click)),
                AddItems(new RibbonGroup(),
                    sbtnReportsOffer = AddItems(NewSplitButton(HOffer_Click),
                        mniReportsOffer = NewMenuItem(HOffer_Click),
                        mniReportsMarket = NewMenuItem(HMarket_Click)),
                    sbtnReportsOfferBm = AddItems(NewSplitButton(HOfferBM_Click),
                        mniReportsOfferBm = NewMenuItem(HOfferBM_Click),
                        mniReportsMarketBm = NewMenuItem(HMarketBM_Click)),
                    sbtnReportsBidSam = AddItems(NewSplitButton(HBidSAM_Click),
                        mniReportsBidSam = NewMenuItem(HBidSAM_Click),
                        mniReportsMarketSam = NewMenuItem(HMarketSAM_Click)),
                    sbtnReportsBid = AddItems(NewSplitButton(HBid_Click),
                        mniReportsBid = NewMenuItem(HBid_Click),
                        mniReportsMarketBid = NewMenuItem(HMarketBid_Click)),
                    sbtnReportsBidSm = AddItems(NewSplitButton(HBidSM_Click),
                        mniReportsBidSm = NewMenuItem(HBidSM_Click),
                        mniReportsMarketSm = NewMenuItem(HMarketSM_Click))),
                RGCustomerAnalytics = AddItems(new RibbonGroup(),
                    btnCustomerAnalytics = NewButton(RBCustomerAnalytics_Click)),
                grpReportsHelp = new RibbonGroup(),
                grpReportsDemo = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniOrderbookPositionDemo = NewMenuItem(mnuOrderbookPstnDemo_Click),
                        mniModifyCancelDemo = NewMenuItem(mnuModifyCancelDemo_Click),
                        mniReportTypes = NewMenuItem(mnuTypsRprt_Click))),
                RGLearnRpts = AddItems(new RibbonGroup(),
                    btnLearnReports = NewButton(RBLearnRpts_Click)));

            tabTools = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    btnStockView = NewButton(ToolsStockView_Click),
                    btnToolsChart = WithClone(NewButton(HomeChart_Click)),
                    btnToolsAdvancedWatchList = NewButton(ToolsAdvancedWatchList_Click),
                    btnToolsScanner = NewButton(ToolsScanner_Click),
                    btnToolsHotList = NewButton(ToolsHotList_Click),
                    btnToolsMessenger = NewButton(HomeMessenger_Click),
                    btnToolsPortfolio = NewButton(ToolsPortfolio_Click),
                    btnBulkOrder = NewButton(ToolsBulkOrder_Click),
                    btnAdvBulkOrder = NewButton(ToolsAdvBulkOrder_Click),
                    btnTopTraded = WithClone(NewButton(TopTraded_Click)),
                    btnBest20 = WithClone(NewButton(Best20_Click)),
                    btnWorst20 = WithClone(NewButton(Worst20_Click)),
                    btnOneClickFilters = WithClone(NewButton(OneClickFilters_Click)),
                    sbtnDynamicOneClickFilters = WithClone(AddItems(NewSplitButton(DynamicOneClickFilters_Click, Load_DropDownOpened),
                        mniDynamicOneClickFilters = WithClone(NewMenuItem(DynamicOneClickFilters_Click)),
                        mniDynamicFilterOption2 = WithClone(new RibbonMenuItem()),
                        mniDynamicFilterOption3 = WithClone(new RibbonMenuItem()))),
                    btnToolsPriceAlert = WithClone(NewButton(ToolsPriceAlert_Click)),
                    sbtnTickQuery = WithClone(AddItems(NewSplitButton(ToolsTickQuery_Click, Load_DropDownOpened),
                        mniTickQuery1 = WithClone(new RibbonMenuItem()),
                        mniTickQuery2 = WithClone(new RibbonMenuItem()),
                        mniTickQuery3 = WithClone(new RibbonMenuItem()))),
                    sbtnActionWatch = WithClone(AddItems(NewSplitButton(ToolsActionWatch_Click, Load_DropDownOpened),
                        mniActionWatch1 = WithClone(new RibbonMenuItem()),
                        mniActionWatch2 = WithClone(new RibbonMenuItem()),
                        mniActionWatch3 = WithClone(new RibbonMenuItem()))),
                    btnToolsOptionCalculator = WithClone(NewButton(OptionCalcualto_Click)),
                    btnToolsSpanCalculator = WithClone(NewButton(ToolsSpanCalc_Click)),
                    btnPatternFinder = NewButton(ToolsPatternFinder_Click),
                    btnToolsQuickAccess = WithClone(new RibbonButton()),
                    mbtnToolsMarket = WithClone(AddItems(new RibbonMenuButton(),
                        mniToolsEquity = NewMenuItem(ToolsEquity_Click),
                        mniToolsDerivative = NewMenuItem(ToolsDerivative_Click),
                        mniToolsCommodity = NewMenuItem(ToolsCommodity_Click))),
                    mbtnToolsView = new RibbonMenuButton(),
                    sbtnHeatMap = WithClone(AddItems(NewSplitButton(HeatMap_Click),
                        mniViewAllIndices = NewMenuItem(ViewAllIndices_Click),
                        mniViewMyDpStocks = NewMenuItem(ViewMyDpStocks_Click))),
                    btnAnalystScanner = WithClone(NewButton(RohitScanner_Click))),
                grpToolsScanner = AddItems(new RibbonGroup(),
                    mbtnToolsScanner = AddItems(new RibbonMenuButton(),
                        mniToolsScannerNew = NewMenuItem(rbScannerNew_Click),
                        mniToolsScannerEdit = NewMenuItem(rbMenuEdit_Click))),
                grpToolsScan = AddItems(new RibbonGroup(),
                    mbtnToolsScan1 = new RibbonMenuButton(),
                    mbtnToolsScan2 = new RibbonMenuButton(),
                    sbtnNewScan = AddItems(NewSplitButton(NewScan_Click),
                        mniNewScan = NewMenuItem(NewScan_Click),
                        mniEditScan = NewMenuItem(rbMenuEdit_Click)),
                    btnScannerHelp = WithClone(NewButton(ScannerHelp_Click))),
                grpToolsMentor = AddItems(new RibbonGroup(),
                    btnToolsMentor = NewButton(rbMentor_Click)),
                AddItems(new RibbonGroup(),
                    sbtnToolsOffer = AddItems(NewSplitButton(HOffer_Click),
                        mniToolsOffer = NewMenuItem(HOffer_Click),
                        mniToolsMarket = NewMenuItem(HMarket_Click)),
                    sbtnToolsOfferBm = AddItems(NewSplitButton(HOfferBM_Click),
                        mniToolsOfferBm = NewMenuItem(HOfferBM_Click),
                        mniToolsMarketBm = NewMenuItem(HMarketBM_Click)),
                    sbtnToolsBidSam = AddItems(NewSplitButton(HBidSAM_Click),
                        mniToolsBidSam = NewMenuItem(HBidSAM_Click),
                        mniToolsMarketSam = NewMenuItem(HMarketSAM_Click)),
                    sbtnToolsBid = AddItems(NewSplitButton(HBid_Click),
                        mniToolsBid = NewMenuItem(HBid_Click),
                        mniToolsMarketBid = NewMenuItem(HMarketBid_Click)),
                    sbtnToolsBidSm = AddItems(NewSplitButton(HBidSM_Click),
                        mniToolsBidSm = NewMenuItem(HBidSM_Click),
                        mniToolsMarketSm = NewMenuItem(HMarketSM_Click))),
                grpTradeAlert = AddItems(new RibbonGroup(),
                    btnTradeAlert = WithClone(NewButton(RibTradeAlert_Click))),
                grpToolsHelp = AddItems(new RibbonGroup(),
                    btnToolsGeneral = NewButton(HGeneral_Click),
                    NewButton(HVideos_Click),
                    btnToolsWhatsNew = NewButton(HWhatsNew_Click)),
                grpToolsDemo = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniSetPriceAlertDemo = NewMenuItem(mnuSetPriceAlertDemo_Click),
                        mniBasicFilterDemo = NewMenuItem(mnuBasicFilterDemo_Click),
                        mniToolsOneClickFilterDemo = NewMenuItem(mnuOneClickFiltrDemo_Click),
                        mniToolsSnapToExcelDemo = NewMenuItem(mnusnap2ExlDemo_Click),
                        mniLayoutScripListDemo = NewMenuItem(mnuLayandScriplstDemo_Click),
                        mniOptionCalculatorDemo = NewMenuItem(mnuOptnCalcDemo_Click),
                        mniSpanCalculatorDemo = NewMenuItem(mnuSpanCalcDemo_Click),
                        mniTickerDemo = NewMenuItem(mnuTickerDemo_Click),
                        mniHeatMapDemo = NewMenuItem(mnuHeatMapDemo_Click),
                        mniDynamicFilterDemo = NewMenuItem(mnuDOCFDemo_Click),
                        mniTradeFromExcelDemo = NewMenuItem(mnuTrdFrmMSEx_Click),
                        mniPredefinedOrderQtyDemo = NewMenuItem(mnuPreDfndOrdrQty_Click)),
                    mbtnToolsLearn = new RibbonMenuButton()));

            tabNews = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    btnNews = NewButton(ToolNews_Click),
                    btnFna = NewButton(ToolFNA_Click),
                    btnEw = NewButton(ToolEW_Click),
                    btnCorporateActions = NewButton(ToolCA_Click),
                    btnMacro = NewButton(ToolMACRO_Click),
                    btnIpo = NewButton(ToolIPO_Click)),
                RGNewsLearn = AddItems(new RibbonGroup(),
                    btnNewsLearn = NewButton(NewsLearn_Click)),
                grpNewsDemo = AddItems(new RibbonGroup(),
                    NewButton(rbNewseventsDemo_Click)));

            tabTradingPlatforms = AddItems(new RibbonTab(),
                grpApi = AddItems(new RibbonGroup(),
                    btnApiActivation = NewButton(rbtnApiActivation_Click),
                    btnApi = NewButton(rbtnApi_Click),
                    AddItems(new RibbonMenuButton(),
                        mniApiHelpInfo = NewMenuItem(rmnuitmAPIHelpInfo_Click),
                        mniApiHelpDemo = NewMenuItem(rmnuitmAPIHelpDemo_Click))),
                grpExcel = AddItems(new RibbonGroup(),
                    btnExcelActivation = NewButton(rbtnTFExActivation_Click),
                    btnExcel = NewButton(rbtnTFE_Click),
                    AddItems(new RibbonMenuButton(),
                        mniExcelHelpInfo = NewMenuItem(rmnuitmExlHelpInfo_Click),
                        mniExcelHelpDemo = NewMenuItem(rmnuitmExlHelpDemo_Click))),
                grpAmibroker = AddItems(new RibbonGroup(),
                    btnAmibrokerActivation = NewButton(rbtnAmbActivation_Click),
                    btnAmibroker = NewButton(rbtnAmb_Click),
                    AddItems(new RibbonMenuButton(),
                        mniAmibrokerHelpInfo = NewMenuItem(rmnuitmAmibrokerHelpInfo_Click),
                        mniAmibrokerHelpDemo = NewMenuItem(rmnuitmAmibrokerHelpDemo_Click),
                        mniAmibrokerAddStrategy = NewMenuItem(rmnuitmAmibrokerHowTAddStgy_Click),
                        mniAmibrokerLink = NewMenuItem(rmnuitmAmibrokerHowToLnkAB_Click)),
                    btnAmibrokerLiveTraining = NewButton(AmiBrokerLivetraining_Click)),
                grpAoc = AddItems(new RibbonGroup(),
                    btnAocActivation = NewButton(rbtnAOCActivation_Click),
                    btnAoc = NewButton(rbtnAOC_Click),
                    AddItems(new RibbonMenuButton(),
                        mniAocHelpInfo = NewMenuItem(rmnuitmAOCHelpInfo_Click),
                        mniAocHelpDemo = NewMenuItem(rmnuitmAOCHelpDemo_Click),
                        mniAocPortfolioGreeks = NewMenuItem(rmnuitmAOCHowTVPFG_Click),
                        mniAocNewGreeks = NewMenuItem(rmnuitmAOCHowTNG_Click),
                        mniAocWisPo = NewMenuItem(rmnuitmAOCWisPO_Click))));

            ResearchTab = AddItems(new RibbonTab(),
                grpResearchCalls = AddItems(new RibbonGroup(),
                    btnGenerateCalls = NewButton(ToolsGenerateCalls_Click),
                    btnTodayCall = NewButton(ToolsTdayCall_Click)),
                grpResearchWatch = AddItems(new RibbonGroup(),
                    btnResearchWatch = NewButton(ToolsRsrchWatch_Click)),
                grpStrategyWatch = AddItems(new RibbonGroup(),
                    btnStrategyWatch = NewButton(ToolsStrategyWatch_Click)),
                grpCommodityCallWatch = AddItems(new RibbonGroup(),
                    btnCommodityCallWatch = NewButton(ToolsCommodityCallWatch_Click)),
                grpStockIdeas = AddItems(new RibbonGroup(),
                    btnStockIdeas = NewButton(ToolsStockIdeas_Click),
                    btnTopPicks = NewButton(ToolsTopPicks_Click)),
                grpCurrencyResearch = AddItems(new RibbonGroup(),
                    btnCurrencyFundamental = NewButton(rbtnCurrencyFundamental_Click),
                    btnCurrencyTechnical = NewButton(rbtnCurrencyTechnical_Click),
                    btnResearchReport1 = NewButton(ToolsRpt_Click),
                    btnResearchReport2 = NewButton(ToolsRpt_Click),
                    btnResearchReport3 = NewButton(ToolsRpt_Click),
                    btnResearchReport4 = NewButton(ToolsRpt_Click),
                    btnResearchReport5 = NewButton(ToolsRpt_Click),
                    btnResearchReport6 = NewButton(ToolsRpt_Click),
                    btnResearchPerformance = NewButton(ToolsRsrchPerformance_Click),
                    btnLegendsSettings = NewButton(ToolsRschLegendsSettings_Click),
                    btnLegendsSettingsExtra = NewButton(ToolsRschLegendsSettings_Click)),
                grpResearchDisclaimer = AddItems(new RibbonGroup(),
                    btnResearchDisclaimer = NewButton(ToolsRschDisclaimer_Click),
                    btnNewsAndEvents = NewButton(rbNewsandEvnts_Click),
                    btnCorpAction = NewButton(rbCorpAction_Click),
                    btnEarnings = NewButton(rbEarnings_Click),
                    btnBrokerReport = NewButton(rbBokerReport_Click),
                    btnNewsSettings = NewButton(rbNewsSettings_Click)));

            tabMutualFund = AddItems(new RibbonTab(),
                grpMutualFund1 = AddItems(new RibbonGroup(),
                    btnMutualFund01 = NewButton(rbMF_Click),
                    btnMutualFund02 = NewButton(rbMF_Click),
                    btnMutualFund03 = NewButton(rbMF_Click)),
                grpMutualFund2 = AddItems(new RibbonGroup(),
                    btnMutualFund04 = NewButton(rbMF_Click),
                    btnMutualFund05 = NewButton(rbMF_Click),
                    btnMutualFund06 = NewButton(rbMF_Click),
                    btnMutualFund07 = NewButton(rbMF_Click),
                    btnMutualFund08 = NewButton(rbMF_Click)),
                grpMutualFund3 = AddItems(new RibbonGroup(),
                    btnMutualFund09 = NewButton(rbMF_Click),
                    btnMutualFund10 = NewButton(rbMF_Click),
                    btnMutualFund11 = NewButton(rbMF_Click),
                    btnMutualFund12 = NewButton(rbMF_Click),
                    btnMutualFund13 = NewButton(rbMF_Click),
                    btnMutualFund14 = NewButton(rbMF_Click),
                    btnMutualFund15 = NewButton(rbMF_Click)),
                grpMutualFund4 = AddItems(new RibbonGroup(),
                    btnMutualFund16 = NewButton(rbMF_Click),
                    btnMutualFund17 = NewButton(rbMF_Click),
                    btnMutualFund18 = NewButton(rbMF_Click),
                    btnMutualFund19 = NewButton(rbMF_Click)),
                grpMutualFund5 = AddItems(new RibbonGroup(),
                    btnMutualFund20 = NewButton(rbMF_Click),
                    NewButton(rbMF_Click)),
                grpMutualFundWatch = AddItems(new RibbonGroup(),
                    btnMfBlankWindow = NewButton(MFBlankWindow_Click),
                    btnMfSave = NewButton(MFSave_Click),
                    sbtnMfLoad = NewSplitButton(MFLoad_Click),
                    sbtnMfRemove = AddItems(NewSplitButton(MFRemove_Click),
                        mniMfRemove = NewMenuItem(MFRemove_Click),
                        mniMfRemoveAll = NewMenuItem(MFRemoveAll_Click),
                        mniMfRemoveOther = new RibbonMenuItem()),
                    btnMfAddScheme = NewButton(MFAddScheme_Click),
                    btnMfGridLines = NewButton(MFGridLines_Click),
                    btnMfExport = NewButton(MFExport_Click),
                    btnMfColumnSettings = NewButton(rbMFColumnSettings_Click),
                    btnMfChart = NewButton(MFChart_Click)),
                grpMutualFundHelp = AddItems(new RibbonGroup(),
                    btnMfGeneral = NewButton(HGeneral_Click),
                    btnMfVideos = NewButton(HVideos_Click),
                    btnMfWhatsNew = NewButton(HWhatsNew_Click)));

            tabSettings = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    btnUserSettings = NewButton(SUserSettings_Click),
                    btnGraphSettings = NewButton(SGraphSettings_Click),
                    btnOrderSettings = NewButton(SOrderSettings_Click),
                    btnShortCuts = NewButton(SShortCuts_Click),
                    AddItems(new RibbonMenuButton(),
                        mniSettingsBlack = NewMenuItem(Black_Click),
                        mniSettingsBlue = NewMenuItem(Blue_Click),
                        mniSettingsOrange = NewMenuItem(Orange_Click),
                        mniSettingsSilver = NewMenuItem(Silver_Click)),
                    AddItems(new RibbonMenuButton(),
                        mniSettingsEnglish = NewMenuItem(EnglishMenu_Click),
                        mniSettingsGujarathi = NewMenuItem(GujarathiMenu_Click),
                        mniSettingsHindi = NewMenuItem(HindiMenu_Click),
                        mniSettingsMalayalam = NewMenuItem(MalayalamMenu_Click),
                        mniSettingsMarathi = NewMenuItem(MarathiMenu_Click),
                        mniSettingsTamil = NewMenuItem(TamilMenu_Click))),
                grpSettingsUpdates = AddItems(new RibbonGroup(),
                    btnCheckUpdates = NewButton(SCheckUpdates_Click),
                    btnScripMaster = NewButton(SScripMaster_Click),
                    btnMarketStatus = WithClone(NewButton(SMarketStatus_Click)),
                    btnUpdationProcedure = NewButton(SUpdationProcedure_Click),
                    btnImport = NewButton(Import_click)),
                AddItems(new RibbonGroup(),
                    sbtnSettingsOffer = AddItems(NewSplitButton(HOffer_Click),
                        mniSettingsOffer = NewMenuItem(HOffer_Click),
                        mniSettingsMarket = NewMenuItem(HMarket_Click)),
                    sbtnSettingsOfferBm = AddItems(NewSplitButton(HOfferBM_Click),
                        mniSettingsOfferBm = NewMenuItem(HOfferBM_Click),
                        mniSettingsMarketBm = NewMenuItem(HMarketBM_Click)),
                    sbtnSettingsBidSam = AddItems(NewSplitButton(HBidSAM_Click),
                        mniSettingsBidSam = NewMenuItem(HBidSAM_Click),
                        mniSettingsMarketSam = NewMenuItem(HMarketSAM_Click)),
                    sbtnSettingsBid = AddItems(NewSplitButton(HBid_Click),
                        mniSettingsBid = NewMenuItem(HBid_Click),
                        mniSettingsMarketBid = NewMenuItem(HMarketBid_Click)),
                    sbtnSettingsBidSm = AddItems(NewSplitButton(HBidSM_Click),
                        mniSettingsBidSm = NewMenuItem(HBidSM_Click),
                        mniSettingsMarketSm = NewMenuItem(HMarketSM_Click))),
                grpSettingsHelp = new RibbonGroup(),
                grpSettingsDemo = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniUserSettingsDemo = NewMenuItem(mnuUSrStngsDemo_Click),
                        mniGraphSettingsDemo = NewMenuItem(mnuGrphStngsDemo_Click),
                        mniShortcutsDemo = NewMenuItem(mnuShortcutsDemo_Click),
                        mniPredefinedOrderQtySettingsDemo = NewMenuItem(mnuPreDefOrdrQtyDemo_Click))),
                RGSLearn = AddItems(new RibbonGroup(),
                    btnSettingsLearn = NewButton(SettingLearn_Click)));

            RibbonTab tabLinks = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    sbtnCompany = AddItems(NewSplitButton(sbPelralix_Click),
                        mniCompany = NewMenuItem(sbPelralix_Click),
                        mniCompanyInfo = NewMenuItem(CompanyInfo_Click),
                        mniScripMarginInfo = NewMenuItem(LScripMargin_Click),
                        mniWebOrderPlacement = NewMenuItem(WebOrderPlacement_Click),
                        mniTermsAndConditions = NewMenuItem(TermsAndConditions_Click)),
                    btnCorporateAction = NewButton(CorporateAction_Click),
                    AddItems(new RibbonMenuButton(),
                        mniExchangeLinkNse = NewMenuItem(SNSE_Click),
                        mniExchangeLinkBse = NewMenuItem(SBSE_Click),
                        mniExchangeLinkMcx = NewMenuItem(SMCX_Click)),
                    btnLinksFunds = NewButton(Funds_Click),
                    btnDaringInfoKit = NewButton(DaringInfoKit_Click),
                    btnDerivativeDigest = NewButton(DerivativeDigest_Click),
                    btnDaringDerivative = NewButton(DaringDerivative_Click),
                    btnLinksMutualFund = NewButton(LMF_Click),
                    sbtnIpo = AddItems(NewSplitButton(LIPO_Click_1),
                        NewMenuItem(LIPO_Click_1),
                        mniForthComingIpo = NewMenuItem(ForthComing_Click)),
                    btnExchangeNse = NewButton(SENSE_Click),
                    btnExchangeBse = NewButton(SEBSE_Click),
                    btnExchangeMcx = NewButton(SEMCX_Click),
                    btnNseVar = NewButton(SENSEVAR_Click),
                    btnBseVar = NewButton(SEBSEVAR_Click),
                    btnMcxSx = NewButton(McxSx_Click),
                    btnNsdl = NewButton(NSDL_Click),
                    btnSebi = NewButton(SEBI_Click),
                    btnRbi = NewButton(RBI_Click),
                    btnCdsl = NewButton(CDSL_Click),
                    AddItems(new RibbonMenuButton(),
                        mniPreSession = NewMenuItem(PreSession_Click),
                        mniSebiMandate = NewMenuItem(SebiMandate_Click),
                        mniMergedInOut = NewMenuItem(MergedInOut_Click),
                        mniSubmissionDocuments = NewMenuItem(SubmissionDocs_Click),
                        mniDaysSquareOff = NewMenuItem(DaysSqrOff_Click),
                        mniChangeProfile = NewMenuItem(ChnageProfile_Click),
                        mniBrokerageStructure = NewMenuItem(BrokerageStructure_Click),
                        mniTradableScrips = NewMenuItem(TradableScrips_Click),
                        mniSettlementCycle = NewMenuItem(SettlementCycle_Click),
                        mniDigitalContractNotes = NewMenuItem(DigiContractNotes_Click),
                        mniPenaltyInsufficientMargin = NewMenuItem(PenaltyInsufficientMargin_Click),
                        mniResFundMovements = NewMenuItem(ResFundMovements_Click),
                        mniCircularPeriodicCall = NewMenuItem(CircularPeriodicCall_Click),
                        mniIntroductionToFramework = NewMenuItem(IntroductiontoSFramework_Click),
                        mniScores = NewMenuItem(Scores_Click),
                        mniRiskDisclosure = NewMenuItem(RiskDisclosuer_Click),
                        mniTermsConditions = NewMenuItem(TermsConditions_Click),
                        mniOnlineDisputeLink = NewMenuItem(OnlineDisputeLink_Click))),
                grpSupport = AddItems(new RibbonGroup(),
                    btnFundamentals = NewButton(SOFundamentals_Click),
                    btnAnnouncements = NewButton(Announcements_Click),
                    btnSupportNews = NewButton(News_Click),
                    btnSupportUpdationProcedure = NewButton(SUpdationProcedure_Click),
                    sbtnCheckConnection = AddItems(NewSplitButton(CheckConnection_Click),
                        btnCheckConnection = NewButton(CheckConnection_Click)),
                    btnThreadMonitor = NewButton(ThreadMonitorBtn_Click),
                    btnDataLog = NewButton(DataLogBtn_Click)),
                grpSupportOrders = AddItems(new RibbonGroup(),
                    sbtnSupportOffer = AddItems(NewSplitButton(HOffer_Click),
                        mniSupportOffer = NewMenuItem(HOffer_Click),
                        mniSupportMarket = NewMenuItem(HMarket_Click)),
                    sbtnSupportOfferBm = AddItems(NewSplitButton(HOfferBM_Click),
                        mniSupportOfferBm = NewMenuItem(HOfferBM_Click),
                        mniSupportMarketBm = NewMenuItem(HMarketBM_Click)),
                    sbtnSupportBidSam = AddItems(NewSplitButton(HBidSAM_Click),
                        mniSupportBidSam = NewMenuItem(HBidSAM_Click),
                        mniSupportMarketSam = NewMenuItem(HMarketSAM_Click)),
                    sbtnSupportBid = AddItems(NewSplitButton(HBid_Click),
                        mniSupportBid = NewMenuItem(HBid_Click),
                        mniSupportMarketBid = NewMenuItem(HMarketBid_Click)),
                    sbtnSupportBidSm = AddItems(NewSplitButton(HBidSM_Click),
                        mniSupportBidSm = NewMenuItem(HBidSM_Click),
                        mniSupportMarketSm = NewMenuItem(HMarketSM_Click))),
                grpSupportHelp = AddItems(new RibbonGroup(),
                    btnSupportGeneral = NewButton(SOGeneral_Click),
                    btnSupportVideos = NewButton(SOVideos_Click),
                    btnSupportWhatsNew = NewButton(SOWhatsNews_Click)));

            galleryChartPeriod = AddItems(new RibbonGallery(),
                AddItems(new RibbonGalleryCategory(),
                    rgiChartPeriod01 = new RibbonGalleryItem(),
                    rgiChartPeriod02 = new RibbonGalleryItem(),
                    rgiChartPeriod03 = new RibbonGalleryItem(),
                    rgiChartPeriod04 = new RibbonGalleryItem(),
                    rgiChartPeriod05 = new RibbonGalleryItem(),
                    rgiChartPeriod06 = new RibbonGalleryItem(),
                    rgiChartPeriod07 = new RibbonGalleryItem(),
                    rgiChartPeriod08 = new RibbonGalleryItem(),
                    rgiChartPeriod09 = new RibbonGalleryItem(),
                    rgiChartPeriod10 = new RibbonGalleryItem(),
                    rgiChartPeriod11 = new RibbonGalleryItem(),
                    rgiChartPeriod12 = new RibbonGalleryItem(),
                    rgiChartPeriod13 = new RibbonGalleryItem(),
                    rgiChartPeriod14 = new RibbonGalleryItem(),
                    rgiChartPeriod15 = new RibbonGalleryItem(),
                    rgiChartPeriod16 = new RibbonGalleryItem(),
                    rgiChartPeriod17 = new RibbonGalleryItem()));
            galleryChartPeriod.SelectionChanged += rgChart_SelectionChanged;

            tabChart = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    btnNewChart = NewButton(btnNewChart_Click),
                    btnChartChangeScrip = NewButton(mnuWPFChartChangeScrip_Click),
                    mbtnChartSave = AddItems(new RibbonMenuButton(),
                        mniChartSave = NewMenuItem(mnuWPFChartSave_Click),
                        mniChartTemplateSave = NewMenuItem(mnuWPFChartTemplateSave_Click),
                        mniChartSaveFile = NewMenuItem(mnuWPFChartSaveFile_Click),
                        mniChartSaveImage = NewMenuItem(mnuWPFChartSaveImage_Click)),
                    mbtnChartLoad = AddItems(new RibbonMenuButton(),
                        mniChartLoad = NewMenuItem(mnuWPFChartLoad_Click),
                        mniChartTemplateLoad = NewMenuItem(mnuWPFChartTemplateLoad_Click)),
                    mbtnChartPeriod = AddItems(NewMenuButton(rsbChart_DropDownOpened),
                        galleryChartPeriod),
                    mbtnIndicators = AddItems(NewMenuButton(btnIndicators_DropDownOpened),
                        mniIndicator01 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator02 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator03 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator04 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator05 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator06 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator07 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator08 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator09 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator10 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator11 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator12 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator13 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator14 = NewMenuItem(mnuWPFChartMovingAvg_Click),
                        mniIndicator15 = NewMenuItem(mnuWPFChartMovingAvg_Click)),
                    mbtnAdvancedOptions = AddItems(NewMenuButton(btnAdvancedGOptions_DropDownOpened),
                        mniVolumePlus = NewMenuItem(mnuVolumePlus_Click),
                        mniWeightedAverage = NewMenuItem(mnuWeightedAverage_Click),
                        mniDeliveryPercentage = NewMenuItem(mnuDeliveryPercentage_Click),
                        mniOpenInterest = NewMenuItem(mnuOpenInterest_Click),
                        mniVolatility = NewMenuItem(mnuVolatility_Click),
                        mniPutCallRatio = NewMenuItem(mnuPutCallRatio_Click)),
                    btnFormatIndicator = NewButton(mnuWPFChartFormatIndicator_Click),
                    mbtnChartType = AddItems(NewMenuButton(btnChartType_DropDownOpened),
                        mniChartPolyLine = NewMenuItem(mnuWPFChartPolyLine_Click),
                        mniChartBar = NewMenuItem(mnuWPFChartBar_Click),
                        mniChartCandleStick = NewMenuItem(mnuWPFChartCandleStick_Click),
                        mniChartLine = NewMenuItem(mnuWPFChartLine_Click),
                        mniHeikinAshi = NewMenuItem(mnuHeinkinAshi_Click),
                        mniRenkoChart = NewMenuItem(mnuRenkoChart_Click),
                        mniEnhancedCandlestick = NewMenuItem(mnuEnhancedCandlestick_Click)),
                    mbtnMousePointer = AddItems(NewMenuButton(mousePointer_DropDownOpened),
                        mniTracker = NewMenuItem(mnuTracker_Click),
                        mniCrossHair = NewMenuItem(mnuCrossHair_Click)),
                    mbtnDrawingTools = WithClone(AddItems(new RibbonMenuButton(),
                        mniTrendLine = NewMenuItem(mnuWPFChartTrendLine_Click),
                        mniFreeLine = NewMenuItem(mnuWPFChartFreeLine_Click),
                        mniFibonacciExtension = NewMenuItem(mnuWPFChartFibonacciExtension_Click),
                        mniRetracementLine = NewMenuItem(mnuWPFChartRetracementLine_Click),
                        mniVerticalLine = NewMenuItem(mnuWPFChartVerticalLine_Click),
                        mniHorizontalLine = NewMenuItem(mnuWPFChartHorizontalLine_Click),
                        mniPitchFork = NewMenuItem(mnuPitchFork_Click),
                        mniPencil = NewMenuItem(mnuPencil_Click),
                        mniFibonacciFan = NewMenuItem(mnuFibFan_Click),
                        mniFibonacciArc = NewMenuItem(mnuFibArc_Click),
                        mniMeasure = NewMenuItem(mnuMeasure_Click),
                        mniFibonacciTime = NewMenuItem(mnuFibTime_Click),
                        mniRectangleBox = NewMenuItem(mnuRectangleBox_Click))),
                    btnChartText = WithClone(NewButton(mnuWPFChartText_Click)),
                    btnChartSymbol = WithClone(NewButton(mnuWPFChartSymbol_Click)),
                    imgChartSymbol = new Image(),
                    btnRemoveAllTools = NewButton(mnuWPFChartRemoveAllTools_Click),
                    btnFormatTool = NewButton(mnuWPFChartFormatTool_Click),
                    mbtnZoom = AddItems(new RibbonMenuButton(),
                        mnuWPFChartZoomIn = NewMenuItem(mnuWPFChartZoomIn_Click),
                        mnuWPFChartZoomOut = NewMenuItem(mnuWPFChartZoomOut_Click),
                        mnuWPFChartZoomBox = NewMenuItem(mnuWPFChartZoomBox_Click),
                        mniChartDateRange = NewMenuItem(mnuChartDateRange_Click),
                        mnuWPFChartZoomReset = NewMenuItem(mnuWPFChartZoomReset_Click)),
                    btnDataWindow = NewButton(mnuWPFChartDataWindow_Click),
                    btnDataListing = NewButton(mnuWPFChartDataListing_Click),
                    btnResetCorporateAction = NewButton(btnResetCorporateAction_Click),
                    btnPreviousCloseLine = NewButton(btnPreviousCloseLine_Click),
                    btnPreviousOpenLine = NewButton(btnPreviousOpenLine_Click),
                    btnPreviousHighLine = NewButton(btnPreviousHighLine_Click),
                    btnPreviousLowLine = NewButton(btnPreviousLowLine_Click),
                    btnTickAvgLine = NewButton(btnTickAvgLine_Click),
                    btnFormatChart = NewButton(mnuWPFChartFormatChart_Click),
                    btnChartGraphSettings = NewButton(SGraphSettings_Click),
                    btnChartShortCuts = NewButton(grpShortCuts_Click)),
                AddItems(new RibbonGroup(),
                    sbtnChartOffer = AddItems(NewSplitButton(HOffer_Click),
                        mniChartOffer = NewMenuItem(HOffer_Click),
                        mniChartMarket = NewMenuItem(HMarket_Click)),
                    sbtnChartBid = AddItems(NewSplitButton(HBid_Click),
                        mniChartBid = NewMenuItem(HBid_Click),
                        mniChartMarketBid = NewMenuItem(HMarketBid_Click)),
                    sbtnChartBidSam = AddItems(NewSplitButton(HBidSAM_Click),
                        mniChartBidSam = NewMenuItem(HBidSAM_Click),
                        mniChartMarketSam = NewMenuItem(HMarketSAM_Click)),
                    sbtnChartOfferBm = AddItems(NewSplitButton(HOfferBM_Click),
                        mniChartOfferBm = NewMenuItem(HOfferBM_Click),
                        mniChartMarketBm = NewMenuItem(HMarketBM_Click)),
                    sbtnChartBidSm = AddItems(NewSplitButton(HBidSM_Click),
                        mniChartBidSm = NewMenuItem(HBidSM_Click),
                        mniChartMarketSm = NewMenuItem(HMarketSM_Click))),
                grpChartDemo = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniTradingFromCharts = NewMenuItem(mnuTrdngFrmChrts_Click),
                        mniChartingTools = NewMenuItem(mnuChrtngTols_Click),
                        mniChartBook = NewMenuItem(mnuChrtBook_Click),
                        mniAlertToTrade = NewMenuItem(mnuAlrtToTrade_Click),
                        mniNewIndicators = NewMenuItem(mnuNewIndicators_Click))));

            chkIsControlEnvironment = new CheckBox();
            chkIsControlEnvironment.Click += chkIsControlEnvironment_Click;

            tabIgnite = AddItems(new RibbonTab(),
                grpIgnitePlans = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniSamplePlans = NewMenuItem(rmiSamplePlans_Click),
                        mniBlankTemplates = NewMenuItem(rmiBlankTemplates_Click))),
                grpIgnitePlanner = AddItems(new RibbonGroup(),
                    sbtnPositionSizePlanner = AddItems(NewSplitButton(rmbPositionSizePlanner_Click, rmbPositionSizePlanner_DropDownOpened),
                        mniPositionSizePlanner1 = new RibbonMenuItem(),
                        mniPositionSizePlanner2 = new RibbonMenuItem(),
                        mniControlTraders = NewMenuItem(rmiControlTraders_Click))),
                grpIgniteOrders = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        NewMenuItem(rmiIgniteBuy_Click),
                        NewMenuItem(rmiIgniteSell_Click))),
                grpIgniteInfo = AddItems(new RibbonGroup(),
                    txtIgniteInfo = new TextBlock()),
                grpIgniteNotice = AddItems(new RibbonGroup(),
                    txtIgniteNotice = new TextBlock()),
                grpIgniteMentor = AddItems(new RibbonGroup(),
                    btnMentorScreen = NewButton(btnMentorScreen_Click)),
                grpIgniteTools = AddItems(new RibbonGroup(),
                    btnTradeReport = WithClone(NewButton(RibTradeReport_Click)),
                    btnIgniteRelativeStrength = NewButton(ToolsRelativeStrength_Click),
                    mbtnHitList = AddItems(new RibbonMenuButton(),
                        mniHitListWatch = NewMenuItem(ToolsIgniteHitListWatch_Click),
                        mniHitListUpdate = NewMenuItem(ToolsIgniteHitListUpdate_Click)),
                    btnTradeCalculator = NewButton(ToolsTradeCalculator_Click),
                    btnTradeJournal = NewButton(ToolsTradeJournal_Click),
                    AddItems(new RibbonMenuButton(),
                        mniCoreStrategyReview = NewMenuItem(rmiOTCoreStrategyRev_Click),
                        mniLessonFromPros = NewMenuItem(rmiLessonFromPros_Click),
                        mniLiveSession = NewMenuItem(rmiATTLiveSession_Click),
                        mniRecordedClass = NewMenuItem(rmiViewRecordedClass_Click),
                        mniReferenceMaterial = NewMenuItem(rmiOtaRefMaterial_Click)),
                    btnIgnitePortfolioGreekWatch = NewButton(PortfolioGreekWatch_Click),
                    btnIgniteAdvanceOptionChain = NewButton(AdvanceOptionChain_Click),
                    chkIsControlEnvironment),
                grpIgniteScanner = AddItems(new RibbonGroup(),
                    mbtnIgniteScanner = AddItems(new RibbonMenuButton(),
                        mniIgniteScannerNew = NewMenuItem(rbScannerNew_Click),
                        mniIgniteScannerEdit = NewMenuItem(rbMenuEdit_Click))),
                grpIgniteMentorLearn = AddItems(new RibbonGroup(),
                    btnIgniteMentor = NewButton(rbMentor_Click)));

            tabAdvancedIgnite = AddItems(new RibbonTab(),
                grpAdvancedPlans = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniAdvancedSamplePlans = NewMenuItem(rmiAdvSamplePlans_Click),
                        mniAdvancedBlankTemplates = NewMenuItem(rmiAdvBlankTemplates_Click))),
                grpAdvancedPlanner = AddItems(new RibbonGroup(),
                    sbtnAdvancedPositionSizePlanner = AddItems(NewSplitButton(rmbAdvPositionSizePlanner_Click, rmbAdvPositionSizePlanner_DropDownOpened),
                        mniAdvancedPositionSizePlanner1 = new RibbonMenuItem(),
                        mniAdvancedPositionSizePlanner2 = new RibbonMenuItem(),
                        mniAdvancedControlTraders = NewMenuItem(rmiAdvControlTraders_Click))),
                grpAdvancedRelativeStrength = AddItems(new RibbonGroup(),
                    btnAdvancedRelativeStrength = NewButton(rbAdvRelativeStrength_Click)),
                grpAdvancedScanner = AddItems(new RibbonGroup(),
                    mbtnAdvancedScanner = AddItems(new RibbonMenuButton(),
                        mniAdvancedScannerNew = NewMenuItem(rbAdvScannerNew_Click),
                        mniAdvancedScannerEdit = NewMenuItem(rbAdvMenuEdit_Click))),
                grpAdvancedIvScanner = AddItems(new RibbonGroup(),
                    btnAdvancedIvScanner = WithClone(NewButton(rbAdvIVScanner_Click))),
                grpAdvancedInfo = AddItems(new RibbonGroup(),
                    txtAdvancedInfo = new TextBlock()),
                grpAdvancedTradeReport = AddItems(new RibbonGroup(),
                    btnAdvancedControlledTradeReport = WithClone(NewButton(rbAdvControlledTradeReport_Click))),
                grpAdvancedDownload = AddItems(new RibbonGroup(),
                    btnDownloadOtaInfoFile = WithClone(NewButton(rbDownloadOtaInfoFile_Click))),
                grpAdvancedVideos = AddItems(new RibbonGroup(),
                    sbtnVideoTools = AddItems(new RibbonSplitButton(),
                        mniVideoTool01 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool02 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool03 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool04 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool05 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool06 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool07 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool08 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool09 = NewMenuItem(rbVideoTool_Click),
                        mniVideoTool10 = NewMenuItem(rbVideoTool_Click))));

            tabXltCalls = AddItems(new RibbonTab(),
                grpXltCalls = AddItems(new RibbonGroup(),
                    sbtnXltPositionSizePlanner = AddItems(NewSplitButton(rmbPositionSizePlanner_Click, rmbPositionSizePlanner_DropDownOpened),
                        mniXltPositionSizePlanner1 = new RibbonMenuItem(),
                        mniXltPositionSizePlanner2 = new RibbonMenuItem(),
                        mniXltControlTraders = NewMenuItem(rmiControlTraders_Click)),
                    btnXltRelativeStrength = NewButton(ToolsRelativeStrength_Click),
                    mbtnXltCalls = AddItems(new RibbonMenuButton(),
                        mniXltCallsWatch = NewMenuItem(ToolsXLTCallsWatch_Click),
                        mniXltCallPerformance = NewMenuItem(ToolsXLTCallPerformance_Click),
                        mniManagementDashboard = NewMenuItem(ToolsManagementDashboard_Click))),
                grpXltScanner = AddItems(new RibbonGroup(),
                    mbtnXltScanner = AddItems(new RibbonMenuButton(),
                        mniXltScannerNew = NewMenuItem(rbScannerNew_Click),
                        mniXltScannerEdit = NewMenuItem(rbMenuEdit_Click))));

            tabTradeHunter = AddItems(new RibbonTab(),
                grpTradeHunter = AddItems(new RibbonGroup(),
                    btnLevelHunter = NewButton(ToolsLevelHunter_Click),
                    mbtnTradeHunter = AddItems(new RibbonMenuButton(),
                        mniTradingIdea = NewMenuItem(ToolsTradeHunterTradingIdea_Click),
                        mniTradeHunterPerformance = NewMenuItem(ToolsTradeHunterPerformance_Click))),
                grpCaveatScanner = AddItems(new RibbonGroup(),
                    btnCaveatScanner = NewButton(ToolsCeveatScanner_Click)),
                grpCaveatScannerExtra = AddItems(new RibbonGroup(),
                    btnCaveatScannerExtra = NewButton(ToolsCeveatScanner_Click)));

            tabInvestor = AddItems(new RibbonTab(),
                grpInvestor = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniStockDoItYourself = NewMenuItem(rmiStockDoItYoursel_Click),
                        mniStockFollowYourBroker = NewMenuItem(rmiStockFollowYourBroke_Click)),
                    btnInvestorRelativeStrength = NewButton(ToolsRelativeStrength_Click),
                    AddItems(new RibbonMenuButton(),
                        mniInvestorStockIdeas = NewMenuItem(ToolsStockIdeas_Click)),
                    btnInvestorEducation = NewButton(rmbStockInvestorEducation_Click),
                    AddItems(new RibbonMenuButton(),
                        mniInvestorOrderWindow = NewMenuItem(rbStockInvOrderWnd_Click)),
                    btnPeBand = NewButton(rmbPEBand_Click),
                    btnEps = NewButton(rmbEPS_Click),
                    btnMis = NewButton(rmbMIS_Click)));

            tabScannerTools = AddItems(new RibbonTab(),
                grpScannerTools = AddItems(new RibbonGroup(),
                    mbtnScannerTools = AddItems(new RibbonMenuButton(),
                        mniScannerToolsNew = NewMenuItem(rbScannerNew_Click),
                        mniScannerToolsEdit = NewMenuItem(rbMenuEdit_Click)),
                    btnScannerRelativeStrength = NewButton(ToolsRelativeStrength_Click)));

            tabAdditional = new RibbonTab();

            tabHelp = AddItems(new RibbonTab(),
                AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniHelpAppreciation = NewMenuItem(Appreciation_Click),
                        mniHelpEnhancement = NewMenuItem(Enhancement_Click),
                        mniHelpQuery = NewMenuItem(Query_Click),
                        mniHelpChatWithUs = NewMenuItem(ChatWithUs_Click),
                        mniTrackMyTicket = NewMenuItem(TrackMyTicket_Click)),
                    btnHelpChatWithUs = NewButton(ChatWithUs_Click),
                    btnHelpTellAFriend = NewButton(TellAFrnd_Click),
                    btnHelpFaceBook = NewButton(FaceBook_Click),
                    btnHelpRemoteSupport = NewButton(TTRemoteSupport_Click)),
                grpHelpDemo = AddItems(new RibbonGroup(),
                    btnDemo = NewButton(rbtnDemo_Click)),
                grpHelpOrders = AddItems(new RibbonGroup(),
                    sbtnHelpOffer = AddItems(NewSplitButton(HOffer_Click),
                        mniHelpOffer = NewMenuItem(HOffer_Click),
                        mniHelpMarket = NewMenuItem(HMarket_Click)),
                    sbtnHelpBid = AddItems(NewSplitButton(HBid_Click),
                        mniHelpBid = NewMenuItem(HBid_Click),
                        mniHelpMarketBid = NewMenuItem(HMarketBid_Click)),
                    sbtnHelpBidSam = AddItems(NewSplitButton(HBidSAM_Click),
                        mniHelpBidSam = NewMenuItem(HBidSAM_Click),
                        mniHelpMarketSam = NewMenuItem(HMarketSAM_Click)),
                    sbtnHelpOfferBm = AddItems(NewSplitButton(HOfferBM_Click),
                        mniHelpOfferBm = NewMenuItem(HOfferBM_Click),
                        mniHelpMarketBm = NewMenuItem(HMarketBM_Click)),
                    sbtnHelpBidSm = AddItems(NewSplitButton(HBidSM_Click),
                        mniHelpBidSm = NewMenuItem(HBidSM_Click),
                        mniHelpMarketSm = NewMenuItem(HMarketSM_Click))),
                grpHelpServices = AddItems(new RibbonGroup(),
                    NewButton(rbATC_Click),
                    NewButton(rbAdviseLine_Click),
                    NewButton(rbDailnTrade_Click)),
                grpHelpAbout = AddItems(new RibbonGroup(),
                    NewButton(rbVersion_Click),
                    NewButton(rbContactUs_Click)),
                grpHelpWhatsNew = AddItems(new RibbonGroup(),
                    btnHelpWhatsNew = NewButton(rbtWhatsNew_Click)),
                rbnHelpLearn = AddItems(new RibbonGroup(),
                    btnHelpLearn = NewButton(HelpLearn_Click)),
                grpTroubleShoot = AddItems(new RibbonGroup(),
                    btnTroubleShoot = NewButton(rbTroubleShoot_Click),
                    btnDownloadAddOn = NewButton(rbDownloadAddOn_Click),
                    btnDownloadVcpp = NewButton(rbDownloadVcpp_Click)),
                grpAccountClosure = AddItems(new RibbonGroup(),
                    btnAccountClosure = NewButton(rbAccClosure_Click)),
                RGGeneratePin = AddItems(new RibbonGroup(),
                    btnGenerateTPin = NewButton(RBGenerateTPin_Click)),
                grpTotp = AddItems(new RibbonGroup(),
                    btnActiveTotp = NewButton(rbActiveTOTP_Click)),
                grpDdpi = AddItems(new RibbonGroup(),
                    btnDdpi = NewButton(rbDDPI_Click)),
                grpAccountUpdates = AddItems(new RibbonGroup(),
                    AddItems(new RibbonMenuButton(),
                        mniAnnualIncomeUpload = NewMenuItem(rbAnnualIncomeUpload_Click),
                        mniDormancyReactivation = NewMenuItem(rbDormanceReactivation_Click),
                        mniKycUpdate = NewMenuItem(rbMunCKYCKRA_Click))));

            AddItems(ribbonMain, tabHome, tabMarketWatch, tabStrategy, tabAmiBroker, tabAdvanceOptionChain, tabReports,
                tabTools, tabNews, tabTradingPlatforms, ResearchTab, tabMutualFund, tabSettings, tabLinks, tabChart,
                tabIgnite, tabAdvancedIgnite, tabXltCalls, tabTradeHunter, tabInvestor, tabScannerTools, tabAdditional,
                tabHelp);

            cmbPBClientList = new XComboBox();
            cmbPBClientList.LostFocus += cmbPBClientList_LostFocus;
            cmbPBClientList.PreviewKeyDown += cmbPBClientList_KeyDown;
            cmbPBClientList.GotFocus += cmbPBClientList_GotFocus;
            cmbPBClientList.DropDownOpened += cmbPBClientList_DropDownOpened;

            txtCustomerInfo = new TextBox();
            txtCustomerInfo.KeyDown += cmbPBClientList_KeyDown;
            txtCustomerInfo.GotFocus += txtCustomerInfo_GotFocus;
            txtCustomerInfo.LostFocus += txtCustomerInfo_LostFocus;
            txtCustomerInfo.PreviewKeyDown += txtCustomerInfo_PreviewKeyDown;
            txtCustomerInfo.PreviewMouseLeftButtonUp += txtCustomerInfo_PreviewMouseLeftButtonUp;

            StackPanel helpPane = new StackPanel { Orientation = Orientation.Horizontal };
            helpPane.Children.Add(txtClientListLabel = new TextBlock());
            helpPane.Children.Add(cmbPBClientList);
            helpPane.Children.Add(txtCustomerInfo);
            helpPane.Children.Add(btnFeedback = new RibbonButton());
            helpPane.Children.Add(btnTellAFriend = NewButton(TellAFrnd_Click));
            helpPane.Children.Add(btnFaceBook = NewButton(FaceBook_Click));
            helpPane.Children.Add(btnFeelItSayItCamera = NewButton(rbtnFeelItSayItCamera_Click));
            helpPane.Children.Add(AddItems(new RibbonMenuButton(),
                mniFeedbackAppreciation = NewMenuItem(Appreciation_Click),
                mniFeedbackEnhancement = NewMenuItem(Enhancement_Click),
                mniFeedbackQuery = NewMenuItem(Query_Click),
                mniFeedbackChatWithUs = NewMenuItem(ChatWithUs_Click)));
            helpPane.Children.Add(btnLockUnLock = NewButton(LockUnLock_Click));
            helpPane.Children.Add(btnHideUnHide = NewButton(HideUnHide_Click));
            ribbonMain.HelpPaneContent = helpPane;

            toolWindowMain = new ToolWindow();
            messageBoardControl = new MessageBoardControl();
            researchMessageControl = new ResearchMessageControl();
            StackPanel messagePanel = new StackPanel();
            messagePanel.Children.Add(messageBoardControl);
            messagePanel.Children.Add(researchMessageControl);
            MessageBoardToolwindow = new ToolWindow { Content = messagePanel };

            toolWindowContainer = new ToolWindowContainer();
            toolWindowContainer.Items.Add(toolWindowMain);
            toolWindowContainer.Items.Add(MessageBoardToolwindow);

            tabbedMdiContainer = new TabbedMdiContainer();
            SplitContainer splitContainer = new SplitContainer();
            splitContainer.Children.Add(new Workspace { Content = tabbedMdiContainer });
            splitContainer.Children.Add(toolWindowContainer);
            splitContainer.Children.Add(dockSiteIPO = new DockSite());

            dockSiteMain = new DockSite { Child = splitContainer };

            gridWorkspace = new Grid();
            gridWorkspace.Children.Add(dockSiteMain);

            Hyperlink chatLink = new Hyperlink();
            chatLink.Click += ChatWithUs_Click;
            Hyperlink learnLink = new Hyperlink();
            learnLink.Click += HomeLearn_Click_1;

            StackPanel statusPanel = new StackPanel { Orientation = Orientation.Horizontal };
            statusPanel.Children.Add(txtStatusBar1 = new TextBlock());
            statusPanel.Children.Add(txtStatusBar2 = new TextBlock());
            statusPanel.Children.Add(txtStatusBar3 = new TextBlock());
            statusPanel.Children.Add(txtStatusBar4 = new TextBlock());
            statusPanel.Children.Add(txtStatusBar5 = new TextBlock());
            statusPanel.Children.Add(txtStatusBar6 = new TextBlock());
            statusPanel.Children.Add(txtStatusBar7 = new TextBlock());
            statusPanel.Children.Add(txtStatusBar8 = new TextBlock());
            statusPanel.Children.Add(txtStatusBar9 = new TextBlock());
            txtStatusBar9.Inlines.Add(chatLink);

            txtLearn = new TextBlock();
            txtLearn.Inlines.Add(learnLink);
            statusPanel.Children.Add(borderLearn = new Border { Child = txtLearn });

            itemsNotification = new ItemsControl();
            popupNotification = new Popup { Child = itemsNotification };
            gridNotification = new Grid();
            gridNotification.Children.Add(txtNotificationTitle = new TextBlock());
            gridNotification.Children.Add(txtNotificationMessage = new TextBlock());
            gridNotification.Children.Add(popupNotification);
            statusPanel.Children.Add(gridNotification);

            Grid layoutRoot = new Grid();
            layoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layoutRoot.RowDefinitions.Add(new RowDefinition());
            layoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(ribbonMain, 0);
            Grid.SetRow(gridWorkspace, 1);
            Grid.SetRow(statusPanel, 2);
            layoutRoot.Children.Add(ribbonMain);
            layoutRoot.Children.Add(gridWorkspace);
            layoutRoot.Children.Add(statusPanel);

            Content = layoutRoot;
        }

        /// <summary>
        /// Creates one ribbon button and subscribes click to its Click event. Passing null yields a
        /// button with no handler. Every call makes a new instance, so a handler is never attached
        /// twice to the same button.
        /// </summary>
        private RibbonButton NewButton(RoutedEventHandler click)
        {
            RibbonButton button = new RibbonButton();
            if (click != null)
            {
                button.Click += click;
            }
            return button;
        }

        /// <summary>
        /// Works like NewButton, plus an optional DropDownOpened handler that defaults to null and
        /// is attached only when given. For example, the dynamic filter, tick query and action
        /// watch split buttons on the Tools tab all pass Load_DropDownOpened here.
        /// </summary>
        private RibbonSplitButton NewSplitButton(RoutedEventHandler click, EventHandler dropDownOpened = null)
        {
            RibbonSplitButton splitButton = new RibbonSplitButton();
            if (click != null)
            {
                splitButton.Click += click;
            }
            if (dropDownOpened != null)
            {
                splitButton.DropDownOpened += dropDownOpened;
            }
            return splitButton;
        }

        /// <summary>
        /// A menu button raises no Click of its own, so this helper attaches only the drop-down
        /// handler. Passing null gives the same result as new RibbonMenuButton().
        /// </summary>
        private RibbonMenuButton NewMenuButton(EventHandler dropDownOpened)
        {
            RibbonMenuButton menuButton = new RibbonMenuButton();
            if (dropDownOpened != null)
            {
                menuButton.DropDownOpened += dropDownOpened;
            }
            return menuButton;
        }

        /// <summary>
        /// Creates a menu item whose Click gets the given handler, or no handler when click is
        /// null.
        /// </summary>
        private RibbonMenuItem NewMenuItem(RoutedEventHandler click)
        {
            RibbonMenuItem menuItem = new RibbonMenuItem();
            if (click != null)
            {
                menuItem.Click += click;
            }
            return menuItem;
        }

        /// <summary>
        /// Registers Ribbon_Clone for RibbonQuickAccessToolBar.CloneEvent. The ribbon raises this
        /// event when the user adds the control to the Quick Access Toolbar and needs a copy of it.
        /// Controls not passed through WithClone have no such handler. The helper returns the same
        /// element, typed as T, so it can wrap a factory call inside the nested expressions.
        /// </summary>
        private T WithClone<T>(T element) where T : UIElement
        {
            element.AddHandler(RibbonQuickAccessToolBar.CloneEvent, new RibbonQuickAccessToolBarCloneEventHandler(Ribbon_Clone));
            return element;
        }

        /// <summary>
        /// Adds the items to parent.Items in the given order, which is the display order, and
        /// returns parent typed as T. Returning the parent lets one call serve as an argument to an
        /// enclosing AddItems and as the value assigned to a typed field, as in grpHomeLayout =
        /// AddItems(new RibbonGroup(), ...). Items are taken as object, so buttons, galleries,
        /// gallery categories, text blocks and the check box can be mixed. With no items, parent is
        /// returned unchanged.
        /// </summary>
        private static T AddItems<T>(T parent, params object[] items) where T : ItemsControl
        {
            foreach (object item in items)
            {
                // Each item, including null or an element already placed elsewhere, goes straight
                // to Items.Add. WPF throws if the element already has a logical parent.
                parent.Items.Add(item);
            }
            return parent;
        }
    }
}
