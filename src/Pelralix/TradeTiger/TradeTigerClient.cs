/*
 * Connects the client to the market data sockets, login prompts, stock view, report, news,
 * strategy and scanner components, so that these components call back into the client's handlers.
 * The private constructor registers every hookup in one pass: events get an added subscriber,
 * while single-slot callbacks are overwritten. Three Create methods each build a call view model
 * once, wire its events to handlers shared with the other view models, and then publish it or
 * refresh its scaling on every call. A predicate reports whether the strategy server is connected.
 * Every method except that predicate catches and logs its exceptions.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    using Pelralix.MCastRawSocket;
    using Pelralix.TradeTiger.ScripMasterDownloader;
    using Pelralix.TradeTiger.AddScrip;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.MFAddScrip;
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.AddStgyScrip;
    using Pelralix.TradeTiger.AlertToTrade;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Downloader;
    using Global;
    using Chart;
    using GraphSettings;
    using Ignite.ViewModel;
    using Ignite;
    using Ignite.View;
    using IgniteScanner;
    using Pelralix.TradeTiger.Login;
    using MarketWatch;
    using MarketDepth;
    using MFMarketWatch;
    using MFOrderReport;
    using NewsandEventsNew;
    using Indices;
    using RelativeStrength;
    using OrderReport;
    using OptionChain;
    using OptionCalculator;
    using Order;
    using PriceAlert;
    using ReportServices;
    using Research.Controls;
    using Research;
    using TradeTigerLayer;
    using SpanCalculator;
    using StockBoard;
    using StrategySetting;
    using TradeHunter;
    using SheruAmibroker;
    using Tools;
    using UserSettings;
    using XltOption;
    using Ticker;
    using ExchangeIndices;
    using CustomerInfo;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    /// <summary> TradeTiger main class </summary>
    public sealed partial class TradeTigerClient
    {
        public Import ImportScripList;
        private ResearchCallControl researchCallWindow;
        #region Construction

        /// <summary> Trade tiger class constructor </summary>
        private TradeTigerClient()
        {
            // One try covers all the registrations, so a throw partway skips the hookups after it.
            // The exception is only logged, and construction still finishes.
            try
            {
                // Each multicast socket gets its own handler. One carries touch-line data and the
                // other exchange touch-line data, and both arrive through the same OnDataIn
                // delegate type.
                _objTouchSocket.OnDataIn += new McRawSocketClient.OnDataInHandler(_objTouchSocket_OnDataInTouchLine);
                _objXchangeTouchLineSocket.OnDataIn += new McRawSocketClient.OnDataInHandler(_objXchangeTouchLineSocket_OnDataIn);

                // The two second-factor callbacks below are assigned with "=", so they replace
                // whatever single handler was there before and the most recently constructed
                // client owns them; the events after them add a subscriber with "+=".
                TradeTigerMessageBox.OnOpenLink += new CustomMessageBox.TradeTigerMessageBox.OnOpenLinkHander(openLinkHander);
                // Because this slot is assigned with "=", the smart-question answer goes only to
                // this client's handler.
                Pelralix.TradeTiger.Login.FAuthSmartQ.OnSmartAns = new FAuthSmartQ.OnSmartAnsHandler(oFAuthSmartQ_OnSmartAns);
                Pelralix.TradeTiger.Login.FAuthSubscreptionPin.OnPin = new FAuthSubscreptionPin.OnPinHandler(oFAuthSubscreptionPin_OnPin);

                // The plan-creation popup request comes from the shared IgniteUtility.Reference
                // instance, not from a per-client object.
                Pelralix.TradeTiger.OrderServices.IgniteUtility.Reference.OnPopUpCreatPlan += new Pelralix.TradeTiger.OrderServices.IgniteUtility.OnPopUpCreatPlanHandler(oIgniteUtilityNew_OnPopUpCreatPlan);
                // The stock view core raises download, detail-view, server-request and LTP events,
                // and the handlers on the lines below route each one back to this client.
                StockViewCoreData.OnStockViewCoreCompleted += StockViewCoreData_OnStockViewCoreCompletedHandler;
                StockViewCoreData.OnDeltaDownloadCompleted += StockViewCoreData_OnStockViewDeltaDownloadCompletedHandler;
                StockViewCoreData.OnInitiateDetailView += StockViewCoreData_OnInitiateDetailView;
                StockViewCoreData.OnServerRequest += StockViewCoreData_OnRequest;
                StockViewCoreData.OnLtpRequest += StockViewCoreData_OnLtpRequest;
                StockViewCoreData.OnDeltaValuesCompleted += StockViewCoreData_OnDeltaValuesCompleted;
                // The stock board's refresh-list event goes to the graph refresh handler, so a
                // refresh request from the stock view redraws graphs.
                StockViewCoreData.OnRefreshReqList += new StockBoard.OnRefreshRequestHandler(GraphWindow_OnRefreshGraph);

                // This runs between the stock view and report hookups, so if it throws, none of
                // the report, news, strategy or scanner callbacks below get assigned.
                CCOmmon.Deserialize();
                Global.Constants.OnInactiveLock += new Global.Constants.OnInactiveLockHandler(oOnInactiveLockHandler);
                // The same news-and-events store handler is also given to ReportsUtility further
                // down, so either component can trigger it.
                Pelralix.TradeTiger.OrderReport.RequestUtility.OBJRequestMastyerHolder.OnNewsNEventsStore = new Action(NNE_NewsNeventsStore);
                Pelralix.TradeTiger.Global.Constants.TradeRequestTranCodeComp.OnStgyOnFly = new Action<Global.Constants.TradeRequestTranCode, string>(OnStgyOnFly);
                // From here on, ReportsUtility and similar components expose plain delegate slots
                // assigned with "=". Each holds one target, and a later assignment replaces this
                // one.
                StickyWindowComponent.OnPopupIntialize = new Action<ReportsName, global::ReportServices.ReportRequest>(OnPopupIntialize);
                ReportsUtility.OnReportDataCompleted = new Action<ReportsName, object>(OnStockReportDataCompleted);
                ReportsUtility.OnMCastDataCompleted = new Action<ReportsName, string>(OnMCastDataCompleted);
                ReportsUtility.OnBracketUpdated = new Action<bool, string>(OnBracketUpdated);
                ReportsUtility.OnScripListCompleted = new ReportsUtility.OnScripListCompletedHandler(UpdateReportWindow);
                ReportsUtility.OnUpdateReports = new Action<ReportsName, int, int>(OnUpdateReports);
                ReportsUtility.OnDetailsReport = new Action<string, ReportsName, bool>(OnDetailsReport);
                // The method group converts directly to the slot's delegate type, so no explicit
                // constructor is needed.
                ReportsUtility.OnInvokeGraph = InvokeGraph;
                ReportsUtility.OnNewsNEventsData = new Action(NNE_NewsNeventsStore);
                // ReportsUtility pulls the primary-port state on demand by calling this
                // Func<bool>, rather than being notified of it.
                ReportsUtility.OnPrimaryPortConnected = new Func<bool>(ReportsUtility_OnPrimaryPortConnected);
                Pelralix.TradeTiger.Global.Constants.TradeRequestTranCodeComp.OnAmiStgyOnFly = new Action<Global.Constants.TradeRequestTranCode, string>(OnAmiStgyOnFly);
                Pelralix.TradeTiger.ReportServices.RequestUtilityNew.ObjRequestUtilityNew.OnScripReq += new Action<List<MarketWatchItem>, bool>(RequestUtilityNew_OnScripReq);
                Pelralix.TradeTiger.ReportServices.RequestUtilityNew.ObjRequestUtilityNew.OnGraphMarketPriceRequest += new Action<List<MarketWatchItem>>(RequestUtilityNew_OnGraphMarketPriceRequest);
                NewsNeventsStocks.OnDynamicDownloadCompleted = new Action<Global.Constants.NewsNeventsModuleType, Global.Constants.DownloadType, List<MarketWatchItem>>(NewsNeventsStocks_OnDynamicDownloadCompleted);
                NewsNeventsStocks.OnDynamicClearNewsSymbols = new Action(NewsNeventsStocks_OnDynamicClearNewsSymbols);
                Pelralix.TradeTiger.CMSRepository.DataStorage.OnCMSCoreCompleted += new CMSRepository.DataStorage.OnCMSCoreCompletedArgs(CMSDataInstance_OnCMSCoreCompleted);
                // The F&O turnover summary window is created only when the turnover data storage
                // reports that its data has completed.
                FOTurnOverDataStorage.OnDataCompleted = CreateFOTOverSummaryWindow;
                ReportsUtility.OnUpdateFNOReportMTMBPL = new Action<decimal, decimal>(UpdateFNOReportMTMBPL);
                ReportsUtility.OnFetchFNOReportMTMBPL = new Action(FteFNOReportMTMBPL);

                // This hands the Xlt option layer a static back-reference to this client. The
                // constructor is private, so only code inside this class can create the instance
                // stored here.
                XltOptBusinessObjects.TTClient = this;
                // These Xlt events use "+=", so each constructed client adds another subscriber
                // rather than replacing the earlier one.
                XltOptBusinessObjects.OnRequestHandler += new XltOptBusinessObjects.XltOptRequestHandler(XltOptRequestHandlerInstance_XltOptRequest);
                XltOptBusinessObjects.OnUpdateCallWatch += new XltOptBusinessObjects.OnCallWatchUpdateHandler(XltOptRequestHandlerInstance_OnCallWatchUpdate);
                XltOptBusinessObjects.OnOpenChart += new XltOptBusinessObjects.OnXltOptOpenChartHandler(XltOptionBusinessObjectOnXltOptOpenChart);
                XltOptBusinessObjects.OnOpenChartFromPerf += new XltOptBusinessObjects.OnOpenChartFromPerfomanceHandler(XltOptionBusinessObjects_OnOpenChartFromPerfomance);
                XltOptBusinessObjects.OnLtpRequest += new XltOptBusinessObjects.OnLtpRequestHandler(XltOptiontBusinessObjects_OnLtpRequest);
                // The two graph-header events differ only in payload: the first uses the
                // single-item handler and the second the list handler.
                XltOptBusinessObjects.OnLtpGraphHeaderReq += new XltOptBusinessObjects.OnLtpGraphHeaderReqHanlder(XltOptionBusinessObjects_OnLtpGraphHeaderReq);
                XltOptBusinessObjects.OnLtpGraphHeadReq += new XltOptBusinessObjects.OnLtpGraphHeaderReqHanlder_List(XltOptionBusinessObjects_OnLtpGraphHeaderReq_List);
                // Trade hunter and scanner requests, LTP lookups and order confirmations are
                // routed to the client in the same way as the Xlt ones.
                TradeHunterBusinessObjects.OnRequestHandler += new TradeHunterBusinessObjects.TradeHunterRequestHandler(TradeHunterRequestHandlerInstance_TradeHunterRequest);
                TradeHunterBusinessObjects.OnLtpRequest += new TradeHunterBusinessObjects.OnLtpRequestHandler(TradeHunterBusinessObjects_OnLtpRequest);
                TradeHunterBusinessObjects.OnLtpSingleRequest += new TradeHunterBusinessObjects.OnLtpSingleRequestHandler(TradeHunterBusinessObjects_OnLtpSingleRequest);
                RohitScannerBusinessObjects.OnLtpRequest += new RohitScannerBusinessObjects.OnLtpRequestHandler(RohitScannerBusinessObjects_OnLtpRequest);
                RohitScannerBusinessObjects.OnServerRequestHandler += new RohitScannerBusinessObjects.RohitScannerRequestHandler(RohitScannerRequestHandlerInstance_RohitScannerRequest);
                RohitScannerBusinessObjects.OnTradeOrderConfiramtion += new RohitScannerBusinessObjects.OnTradeOrderConfirmation(RohitScannerBusinessObjects_OnTradeOrderConfiramtion);
            }
            catch (Exception Ex)
            {
                // This logs only the exception text at ERROR level, and the caller gets a
                // constructed client without any indication that wiring failed.
                TTLogger.Error(Ex.ToString(), MessageType.ERROR);
            }
        }

        #endregion "Construction"
        /// <summary>
        /// function for intialize the igncallVM and create the window
        /// </summary>
        internal void CreateIgniteCallPerform()
        {
            try
            {
                // The view model is created and subscribed only once. Later calls skip this block,
                // so repeated calls never add duplicate handlers.
                if (igniteCallPerformsVM == null)
                {
                    igniteCallPerformsVM = new IgniteCallPerformsVM(Global.Constants.eAccessModule.CBR);
                    igniteCallPerformsVM.OnIgniteCallPerformance += new IgniteCallPerformAgrs(oInvokeIgnitePerfom);
                    igniteCallPerformsVM.OnIgniteOrderPlaceNew += new IgniteOrderPlaceAgrsNew(PlaceTradeHunterOrder);
                    igniteCallPerformsVM.OnIgniteSaveReport += new OnIgniteSaveReportAgrs(OIgniteReport);
                    igniteCallPerformsVM.OnInvokeGraph += new IgniteCallPerformsVM.OnInvokeGraphHandler(igniteCallVM_OnInvokeGraphIgnCall);

                    // ModuleID is set to the same CBR module that was passed to the constructor.
                    igniteCallPerformsVM.ModuleID = Global.Constants.eAccessModule.CBR;
                }
                // The static slot is assigned on every call, including when the view model already
                // existed.
                IgniteCallPerformsVM.IgnitePerformInstance = igniteCallPerformsVM;
            }
            catch (Exception ex)
            {
                TTLogger.Log(Constants.ADMIN_LOGTYPE_HANDLE, MessageType.EXCEPTION, GlobalErrorCode.TradeTigerClient_5659 + ex.ToString());
            }
        }

        /// <summary>
        /// function for intialize the igncallVM and create the window
        /// </summary>
        internal void CreateXltCallPerform()
        {
            try
            {
                // This mirrors CreateIgniteCallPerform but uses the XBR module. Both view models
                // feed the same handlers, so those handlers receive events from either one.
                if (xltCallPerformsVM == null)
                {
                    xltCallPerformsVM = new IgniteCallPerformsVM(Global.Constants.eAccessModule.XBR);
                    xltCallPerformsVM.OnIgniteCallPerformance += new IgniteCallPerformAgrs(oInvokeIgnitePerfom);
                    xltCallPerformsVM.OnIgniteOrderPlaceNew += new IgniteOrderPlaceAgrsNew(PlaceTradeHunterOrder);
                    xltCallPerformsVM.OnIgniteSaveReport += new OnIgniteSaveReportAgrs(OIgniteReport);
                    xltCallPerformsVM.OnInvokeGraph += new IgniteCallPerformsVM.OnInvokeGraphHandler(igniteCallVM_OnInvokeGraphIgnCall);

                    xltCallPerformsVM.ModuleID = Global.Constants.eAccessModule.XBR;
                }
                // Publishing to XltPerformInstance keeps this view model apart from the one held
                // in IgnitePerformInstance.
                IgniteCallPerformsVM.XltPerformInstance = xltCallPerformsVM;
            }
            catch (Exception ex)
            {
                TTLogger.Log(Constants.ADMIN_LOGTYPE_HANDLE, MessageType.EXCEPTION, GlobalErrorCode.TradeTigerClient_5740 + ex.ToString());
            }
        }


        /// <summary>
        /// function for intialize the IgncallPerformVM and create the window
        /// </summary>
        internal void CreateCallWatch()
        {
            try
            {
                // The call-watch view model and its window are built once; after that, only the
                // scaling refresh below runs.
                if (igniteCallsVM == null)
                {
                    igniteCallsVM = new IgniteCallsVM(Global.Constants.eAccessModule.CBR);
                    igniteCallsVM.OnIgniteOrderPlace += new IgniteOrderPlaceAgrs(oIgniteOrderPlace);
                    // This block mixes "+=" events with "=" slots. The slots hold a single target,
                    // so any later assignment would replace the client's handler.
                    igniteCallsVM.OnIgnitePlaceOrder = new IgniteOrderPlaceAgrsNew(PlaceTradeHunterOrder);
                    igniteCallsVM.OnIgniteShowPopup += new IgniteShowPopupAgrs(oIgniteShowPopupWindow);
                    igniteCallsVM.OnIgniteSetAlert += new IgniteSetAlertAgrs(oIgniteSetAlert);
                    igniteCallsVM.OnIgnitecallUpdated = new OnIgnitecallUpdateHandler(GenerateNewIgniteCall);
                    igniteCallsVM.OnIgniteSaveReport = new OnIgniteSaveReportAgrs(OIgniteCallsReport);
                    igniteCallsVM.OnInvokeShowChart = new OnIgniteShowChart(onOpenChart);
                    // The window is created after the handlers are attached, so it receives a
                    // fully wired view model.
                    igniteCallWatch = new IgniteCallWatch(igniteCallsVM);
                    igniteCallsVM.eProdType = Global.Constants.eAccessModule.CBR;
                    // The view model asks this callback for connection state instead of reading
                    // the server status itself.
                    igniteCallsVM.OnserverConnected = new IgniteCallsVM.OnserverConnectedHandler(vmIgnCallInstance_OnserverConnected);
                }
                // This runs on every call, including right after creation, and passes a null
                // sender and a zero argument.
                igniteCallsVM.OnDisplayScaling(null, 0);
            }
            catch (Exception ex)
            {
                TTLogger.Log(Constants.ADMIN_LOGTYPE_HANDLE, MessageType.EXCEPTION, GlobalErrorCode.TradeTigerClient_5815 + ex.ToString());
            }
        }

        /// <summary>
        /// Returns true only when the Xlt business object's server status equals Connected; any
        /// other status gives false. This method has no try block of its own.
        /// </summary>
        internal bool vmIgnCallInstance_OnserverConnected()
        {
            return (XltOptBusinessObjects.Reference.ServerStatus == ServerConnectionStatus.Connected) ? true : false;
        }

    }
}
