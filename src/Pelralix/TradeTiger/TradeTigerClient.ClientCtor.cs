using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.RawSocket;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.XltOption;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The handlers that the client's constructor and its Ignite call-watch and call-performance builders wire.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>The level of a line the constructor logs through TTLogger.</summary>
        internal enum MessageType
        {
            ERROR,
            EXCEPTION
        }

        /// <summary>The state of a server's connection.</summary>
        public enum ServerConnectionStatus
        {
            Disconnected,
            Connected
        }

        /// <summary>The error codes that the Ignite call-watch and call-performance builders log before the exception text.</summary>
        internal static class GlobalErrorCode
        {
            internal const string TradeTigerClient_5659 = "TradeTigerClient_5659 ";
            internal const string TradeTigerClient_5740 = "TradeTigerClient_5740 ";
            internal const string TradeTigerClient_5815 = "TradeTigerClient_5815 ";
        }

        /// <summary>
        /// The hook through which a sticky report window hands on its pop-up's report and request. Nothing
        /// raises it.
        /// </summary>
        internal static class StickyWindowComponent
        {
            internal static Action<ReportsName, global::ReportServices.ReportRequest> OnPopupIntialize;
        }

        /// <summary>
        /// The hooks through which the news-and-events stock list reports a dynamic download (raised by
        /// ScripDownloadManager.DownloadScrips) and the clearing of its news symbols (raised by nothing).
        /// </summary>
        internal static class NewsNeventsStocks
        {
            internal static Action<Constants.NewsNeventsModuleType, Constants.DownloadType, List<MarketWatchItem>> OnDynamicDownloadCompleted;

            internal static Action OnDynamicClearNewsSymbols;
        }

        /// <summary>
        /// The touch-line socket's data. Nothing joins or connects _objTouchSocket, so no packet comes in;
        /// the handler takes nothing from it.
        /// </summary>
        private void _objTouchSocket_OnDataInTouchLine(object sender, DataInEventArgs e)
        {
        }

        /// <summary>
        /// The exchange touch-line socket's data. Nothing joins or connects _objXchangeTouchLineSocket, so no
        /// packet comes in; the handler takes nothing from it.
        /// </summary>
        private void _objXchangeTouchLineSocket_OnDataIn(object sender, DataInEventArgs e)
        {
        }

        /// <summary>The link a message box names: opened in a new browser window over the main window.</summary>
        private void openLinkHander(string source)
        {
            Links.WebLinks.OpenLink(MainWindow.Reference, Constants.ApplicationTitle, source);
        }

        /// <summary>
        /// The answer to the second-factor question. There is no request that carries it to the log-in
        /// server, so it is not sent and the log-in stays where it is.
        /// </summary>
        private void oFAuthSmartQ_OnSmartAns(string answer)
        {
        }

        /// <summary>
        /// The second-factor PIN. There is no request that carries it to the log-in server, so it is
        /// not sent and the log-in stays where it is.
        /// </summary>
        private void oFAuthSubscreptionPin_OnPin(string pin)
        {
        }

        /// <summary>
        /// Asked when an Ignite order finds no plan: the create-plan message is shown and the user's choice
        /// (Cancel when the window is closed) is handed back.
        /// </summary>
        private PlanWindow oIgniteUtilityNew_OnPopUpCreatPlan(Exchange exchange, string tradStyle)
        {
            PlanWindow choice = PlanWindow.Cancel;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                IgniteCreatePlanMsg planMsg = new IgniteCreatePlanMsg();
                planMsg.ShowDialog();
                choice = planMsg.canCreatePlan;
            }));
            return choice;
        }

        /// <summary>The stock view's core download is complete.</summary>
        private void StockViewCoreData_OnStockViewCoreCompletedHandler(Constants.TradeRequestTranCode transCode)
        {
        }

        /// <summary>The stock view's delta download is complete.</summary>
        private void StockViewCoreData_OnStockViewDeltaDownloadCompletedHandler()
        {
        }

        public void StockViewCoreData_OnInitiateDetailView(int scripCode, string scripName, eCompanyTab eTab)
        {
            MainWindow.Reference.CreateStockCompanyDetailsToolWindow(scripCode, scripName, eTab, "COM_DETAIL_PANEL", false, "");
            var isloaded = MainWindow.Reference.LoadToolWindow("COM_DETAIL_PANEL", true);
        }

        /// <summary>A stock view request to the trading server: sent on the primary connection.</summary>
        private void StockViewCoreData_OnRequest(Constants.TradeRequestTranCode transCode, string reqData)
        {
            TradingServer.SendToPrimary(reqData, false);
        }

        /// <summary>The stock view's scrips whose last price it shows: subscribed or released on the feed.</summary>
        private void StockViewCoreData_OnLtpRequest(bool isSubscribe, List<MarketWatchItem> lstMarketWatchItem)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(lstMarketWatchItem, isSubscribe, Constants.TTModules.StockView);
        }

        /// <summary>The stock view's delta values are computed.</summary>
        private void StockViewCoreData_OnDeltaValuesCompleted()
        {
        }

        /// <summary>The stock view asks for a chart to be refreshed: handed to the main window, which refreshes the other open charts.</summary>
        private void GraphWindow_OnRefreshGraph(GraphKey graphKey)
        {
            MainWindow.Reference.GraphWindow_OnRefreshGraph(graphKey);
        }

        /// <summary>
        /// The inactivity lock. There is no lock screen, so the application is not unlocked here: the
        /// handler reports that it did not lock.
        /// </summary>
        private bool oOnInactiveLockHandler()
        {
            return false;
        }

        /// <summary>
        /// The holdings report the news and events follow is downloaded (RequestUtility.OnNewsNEventsStore,
        /// ReportsUtility.OnNewsNEventsData): the open news, IPO and macro events pages ask for their data again, on the
        /// main window's thread (their requests show their state on the page).
        /// </summary>
        private void NNE_NewsNeventsStore()
        {
            MainWindow.Reference.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (NEevents != null) NEevents.SendRequest();
                if (NewIpo != null) NewIpo.SendRequest();
                if (NewMacro != null) NewMacro.SendRequest();
            }));
        }

        /// <summary>A strategy request made on the fly: sent to the trading server on the primary connection.</summary>
        private void OnStgyOnFly(Constants.TradeRequestTranCode transCode, string request)
        {
            TradingServer.SendToPrimary(request, false);
        }

        /// <summary>An AmiBroker strategy request made on the fly: sent to the trading server on the primary connection.</summary>
        private void OnAmiStgyOnFly(Constants.TradeRequestTranCode transCode, string request)
        {
            TradingServer.SendToPrimary(request, false);
        }

        /// <summary>A report's data is complete: its window is refreshed.</summary>
        private void OnStockReportDataCompleted(ReportsName reportType, object reportData)
        {
            UpdateReportWindow(reportType, null);
        }

        /// <summary>A report's multicast update for an order: its window is refreshed.</summary>
        private void OnMCastDataCompleted(ReportsName reportType, string orderId)
        {
            UpdateReportWindow(reportType, null);
        }

        /// <summary>A bracket order was updated.</summary>
        private void OnBracketUpdated(bool isUpdated, string orderId)
        {
        }

        /// <summary>A report's page count: its window is refreshed.</summary>
        private void OnUpdateReports(ReportsName reportType, int currRecords, int totalRecords)
        {
            UpdateReportWindow(reportType, null);
        }

        /// <summary>A details report (order, trade or trail details) is ready: its window is refreshed.</summary>
        private void OnDetailsReport(string requestId, ReportsName reportType, bool flag)
        {
            UpdateReportWindow(reportType, requestId);
        }

        /// <summary>A report asks for a scrip's chart: the chart is opened.</summary>
        private void InvokeGraph(object sender, string exchangeName, string scripCode)
        {
            InvokeGraph(exchangeName, scripCode, true);
        }

        /// <summary>Whether the trading server's primary connection is open.</summary>
        private bool ReportsUtility_OnPrimaryPortConnected()
        {
            return TradingServer != null && TradingServer.PrimSClient != null;
        }

        /// <summary>The reports' scrips: subscribed or released on the feed.</summary>
        private void RequestUtilityNew_OnScripReq(List<MarketWatchItem> scrips, bool isSubscribe)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(scrips, isSubscribe, Constants.TTModules.OrderReport);
        }

        /// <summary>The reports' scrips whose market price a chart header shows: subscribed on the feed.</summary>
        private void RequestUtilityNew_OnGraphMarketPriceRequest(List<MarketWatchItem> scrips)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(scrips, true, Constants.TTModules.Graph);
        }

        /// <summary>A sticky report window's pop-up is initialised.</summary>
        private void OnPopupIntialize(ReportsName reportName, global::ReportServices.ReportRequest request)
        {
        }

        /// <summary>
        /// The scrips of a news reply's headlines (ScripDownloadManager.DownloadScrips): their feed is subscribed for the
        /// news and events module, whose ticks the open news pages take (UpdateNewsFeed).
        /// </summary>
        private void NewsNeventsStocks_OnDynamicDownloadCompleted(Constants.NewsNeventsModuleType newsType, Constants.DownloadType downloadType, List<MarketWatchItem> mktItems)
        {
            NEPriceListener_MarketWatchFeedRefresh(mktItems, true);
        }

        /// <summary>The news symbols are cleared.</summary>
        private void NewsNeventsStocks_OnDynamicClearNewsSymbols()
        {
        }

        /// <summary>The CMS core data is downloaded.</summary>
        private void CMSDataInstance_OnCMSCoreCompleted()
        {
        }

        /// <summary>
        /// The F&amp;O report's MTM and booked P&amp;L. Its one raiser, ReportsUtility.GetFNOMTM_BPL, has no caller
        /// (nor any other), and nothing shows them.
        /// </summary>
        private void UpdateFNOReportMTMBPL(decimal mtm, decimal bpl)
        {
        }

        /// <summary>The F&amp;O report asks for its MTM and booked P&amp;L: nothing invokes ReportsUtility.OnFetchFNOReportMTMBPL.</summary>
        private void FteFNOReportMTMBPL()
        {
        }

        /// <summary>An XLT option request: sent to the trading server on the primary connection.</summary>
        private void XltOptRequestHandlerInstance_XltOptRequest(string datatosend)
        {
            TradingServer.SendToPrimary(datatosend, false);
        }

        /// <summary>
        /// An XLT option call was updated (the call watch's update item): the call's record (XltOptCall.ToString, the
        /// layout its constructor reads) goes to the server under the code the watch names.
        /// </summary>
        private void XltOptRequestHandlerInstance_OnCallWatchUpdate(Tuple<XltOptCall, Constants.TradeRequestTranCode> tupleUpdateCall)
        {
            if (tupleUpdateCall != null && tupleUpdateCall.Item1 != null)
                XltOptBusinessObjects.Reference.RequestforXltOption(false, tupleUpdateCall.Item2, tupleUpdateCall.Item1.ToString());
        }

        /// <summary>An XLT option call's chart: the call's scrip chart is opened.</summary>
        private void XltOptionBusinessObjectOnXltOptOpenChart(XltOptCall call, Constants.eAccessModule pType)
        {
            if (call != null)
                InvokeGraph(call.Exchange, Convert.ToString(call.ScripCode), true);
        }

        /// <summary>An XLT option call's chart asked from the performance screen: the call's scrip chart is opened.</summary>
        private void XltOptionBusinessObjects_OnOpenChartFromPerfomance(XltOptCall call, Constants.eAccessModule pType)
        {
            if (call != null)
                InvokeGraph(call.Exchange, Convert.ToString(call.ScripCode), true);
        }

        /// <summary>An XLT option call's scrip: subscribed or released on the feed.</summary>
        private void XltOptiontBusinessObjects_OnLtpRequest(bool isSubscribe, MarketWatchItem mktItem)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { mktItem }, isSubscribe, Constants.TTModules.XLTOption);
        }

        /// <summary>An XLT option call's scrip whose price a chart header shows: subscribed on the feed.</summary>
        private void XltOptionBusinessObjects_OnLtpGraphHeaderReq(MarketWatchItem mktItem)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { mktItem }, true, Constants.TTModules.XLTOption);
        }

        /// <summary>XLT option calls' scrips whose prices chart headers show: subscribed on the feed.</summary>
        private void XltOptionBusinessObjects_OnLtpGraphHeaderReq_List(List<MarketWatchItem> mktItems)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(mktItems, true, Constants.TTModules.XLTOption);
        }

        /// <summary>A Trade Hunter request: sent to the trading server on the primary connection.</summary>
        private void TradeHunterRequestHandlerInstance_TradeHunterRequest(string datatosend)
        {
            TradingServer.SendToPrimary(datatosend, false);
        }

        /// <summary>Trade Hunter scrips: subscribed or released on the feed.</summary>
        private void TradeHunterBusinessObjects_OnLtpRequest(bool isSubscribe, List<MarketWatchItem> mktItem)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(mktItem, isSubscribe, Constants.TTModules.TradeHunter);
        }

        /// <summary>A Trade Hunter scrip: subscribed or released on the feed.</summary>
        private void TradeHunterBusinessObjects_OnLtpSingleRequest(bool isSubscribe, MarketWatchItem mktItem)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { mktItem }, isSubscribe, Constants.TTModules.TradeHunter);
        }

        /// <summary>Rohit scanner scrips: subscribed or released on the feed.</summary>
        private void RohitScannerBusinessObjects_OnLtpRequest(bool isSubscribe, List<MarketWatchItem> mktItem)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(mktItem, isSubscribe, Constants.TTModules.IgniteScanner);
        }

        /// <summary>A Rohit scanner request: sent to the trading server on the primary connection.</summary>
        private void RohitScannerRequestHandlerInstance_RohitScannerRequest(string datatosend, string exchange, string reqId)
        {
            TradingServer.SendToPrimary(datatosend, false);
        }

        /// <summary>
        /// An Ignite call performance request for a date range (the performance screen's Show: token, dates and module
        /// under the code it names): sent to the trading server as the client's other Ignite requests of a code and a
        /// query (OnIgniteHitListGenerateRequest).
        /// </summary>
        private void oInvokeIgnitePerfom(string fromToDate, Constants.TradeRequestTranCode transcode)
        {
            SendTradeRequest(transcode, fromToDate);
        }

        /// <summary>An Ignite call performance grid saved as a report (ExportIgniteCallPerformance).</summary>
        private void OIgniteReport(object grid)
        {
            ExportIgniteCallPerformance(grid);
        }

        /// <summary>An Ignite call performance row's chart: the scrip's chart is opened.</summary>
        private void igniteCallVM_OnInvokeGraphIgnCall(string exchangeName, string scripCode)
        {
            InvokeGraph(exchangeName, scripCode, true);
        }

        /// <summary>An Ignite call watch order: the order window, as the scanner's order (ScannerCondition_OnMarketWatchAction).</summary>
        private void oIgniteOrderPlace(OrderInfo orderInfo)
        {
            ShowBulkOrderWindow(orderInfo, true);
        }

        /// <summary>An Ignite call watch row's pop-up: shown through the client's Ignite pop-up distributor.</summary>
        private void oIgniteShowPopupWindow(IIgniteCallWatchVM callWatch, Constants.eAccessModule prodType)
        {
            InitIgnitePopupDistributor();
            ignitePopupDistributor.ShowIgniteCallPopup(callWatch.Exchange, callWatch.ScripName, prodType, callWatch.IgniteCallID);
        }

        /// <summary>An Ignite call watch row's alert (OnIgniteCallSetAlert).</summary>
        private void oIgniteSetAlert(SetAlert openStatus, IgniteCallWatchVM callWatch)
        {
            OnIgniteCallSetAlert(openStatus, callWatch);
        }

        /// <summary>An Ignite call watch grid saved as a report (ExportIgniteCalls).</summary>
        private void OIgniteCallsReport(object grid)
        {
            ExportIgniteCalls(grid);
        }

        /// <summary>An Ignite call's chart: the call's scrip chart is opened.</summary>
        private void onOpenChart(Tuple<int, IgniteCall, IgniteHitList> tup, Constants.eAccessModule pType)
        {
            if (tup != null && tup.Item2 != null)
                InvokeGraph(tup.Item2.Exchange, Convert.ToString(tup.Item2.ScripCode), true);
        }
    }
}
