using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The callbacks the cash report openers (ShowCashNetPositionReport and the other Show*Report openers) hook to their windows, and the opener the
    /// main window's report view asks for a cash report (MainWindow.ReportView).
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The window of a cash report the report ribbon opens (MainWindow.ReportView), made, hooked and showing the
        /// report: with the separate report windows off (the default) every cash report shows in the all cash window
        /// (ShowAllCashReport), else each in its own window through its opener; the obligation windows, which have no
        /// opener, get the header and market watch callbacks as the other openers hook them.
        /// </summary>
        internal CashReportWindow ShowCashReport(ReportsName report)
        {
            if (!Global.UserSettings.Reference.ShowSeparateReportsWnd)
            {
                ShowAllCashReport(report);
                return AllCashRptWindow;
            }
            switch (report)
            {
                case ReportsName.CashOrders: ShowCashOrderReport(); return CashOrderRptWindow;
                case ReportsName.CashNetPositions: ShowCashNetPositionReport(); return CashNetPosRptWindow;
                case ReportsName.DPSR_ShareTrf_Report: ShowCashDPSRReport(); return CashDPSRRptWindow;
                case ReportsName.CashLimitStatement: ShowCashLimitStatementReport(); return cashLimitstmtRptWindow;
                case ReportsName.DpDetails: ShowCashDPDetailsReport(); return CashDPDetailsRptWindow;
                case ReportsName.SRDetailsReport: ShowCashSRDetailsReport(); return CashSRDetailsRptWindow;
                case ReportsName.IntraDayLimit: ShowCashIntradayLimitReport(); return CashIntradayLmtRptWindow;
                case ReportsName.EMFToDPDetails: ShowCashEMFToDPDetailsReport(); return CashEMFToDPDetailsRptWindow;
                case ReportsName.EMFDPTransaction: ShowCashEMFDetailsReport(); return CashEMFDetailsRptWindow;
                case ReportsName.UnsettledPos: ShowCashUnsettledReport(); return cashUnsettledRptwindow;
                case ReportsName.CashObligation:
                    if (cashCaObligationRptWindow == null)
                    {
                        cashCaObligationRptWindow = CashReportWindow.Create();
                        cashCaObligationRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(UpdateHeaderInformation);
                    }
                    cashCaObligationRptWindow.ShowWindow(report);
                    return cashCaObligationRptWindow;
                case ReportsName.ShareObligation:
                    if (cashShareObligationRptWindow == null)
                    {
                        cashShareObligationRptWindow = CashReportWindow.Create();
                        cashShareObligationRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(UpdateHeaderInformation);
                        cashShareObligationRptWindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(AddInMarketWatch);
                    }
                    cashShareObligationRptWindow.ShowWindow(report);
                    return cashShareObligationRptWindow;
                default:
                    ShowAllCashReport(report);
                    return AllCashRptWindow;
            }
        }

        /// <summary>A report window's request of a trade link report: sent on the trading link, as the client's other requests.</summary>
        internal void SendOrderReportRequest(Constants.TradeRequestTranCode tranCode, string request)
        {
            TradingServer.SendToPrimary(request, false);
        }

        /// <summary>A report row's order (modify, cancel or a new order from the row) in the order entry.</summary>
        private void OpenOrderEntry(IOrder order, OrderInvoke orderInvoke)
        {
            PopulateOrder(order, null, orderInvoke);
        }

        /// <summary>The orders a report acts on together (square off all ...), each in an order panel of its own.</summary>
        private void ProcessAllOrder(List<IOrder> orders, OrderType orderType, OrderInvoke orderInvoke)
        {
            for (int i = 0; i < orders.Count; i++)
            {
                PopulateOrder(orders[i], null, orderInvoke, i);
            }
        }

        /// <summary>A report's scrips added to the market watch and subscribed for the order report.</summary>
        private void AddInMarketWatch(string exchange, List<MarketWatchItem> scrips)
        {
            FeedServerExchanges.AddScrip(scrips, true, Constants.TTModules.OrderReport);
        }

        /// <summary>The details of a report row: each column with its value.</summary>
        private void ShowDetailsReport(ReportsName report, DataRow row)
        {
            ShowInfoMsg(string.Join(Environment.NewLine, row.Table.Columns.Cast<DataColumn>().Select(column => column.ColumnName + " : " + row[column])));
        }

        /// <summary>The market depth of a report row's scrip.</summary>
        private void OnMarketDepth(MarketWatchItem item)
        {
            InvokeMarketDepth(item.ExchangeCode, item.ScripCode, true, null, Constants.TTModules.OrderReport);
        }

        /// <summary>The customer a report shows changed inside it: the cash windows of that report show it again.</summary>
        private void InsideRptCustChanged(ReportsName report)
        {
            foreach (CashReportWindow window in CashWindows().Where(window => window.ReportType == report))
            {
                window.ShowWindow(report);
            }
        }

        /// <summary>A report window changed its size: its tool window is measured again.</summary>
        private void ResizeReportWindow(ReportsName report)
        {
            ToolWindow toolWindow = WindowsAccess.Instance.ConvertTabToToolWindow(report, false);
            if (toolWindow != null)
                toolWindow.InvalidateMeasure();
        }

        /// <summary>
        /// A report window's option for the client: a refresh shows the cash windows' reports again (each asks for its
        /// data), any other option is told to the user.
        /// </summary>
        private void ReportOptionRequest(ReportOptions option, string text)
        {
            if (option == ReportOptions.RefreshReport)
            {
                foreach (CashReportWindow window in CashWindows())
                    window.ShowWindow(window.ReportType);
            }
            else
            {
                ShowInfoMsg(option + (string.IsNullOrEmpty(text) ? string.Empty : " : " + text));
            }
        }

        /// <summary>
        /// An order reply came in on the NC trade link (TradingServerExchanges.NCTradeExchange_OnOrderResponse): the open
        /// order book windows ask for the order book again, on the window's thread.
        /// </summary>
        internal void RefreshCashOrderBook()
        {
            MainWindow.Reference.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (CashReportWindow window in CashWindows().Where(window => window.ReportType == ReportsName.CashOrders || window.ReportType == ReportsName.CashOrderRptWindow))
                    window.ShowWindow(window.ReportType);
            }));
        }

        /// <summary>The F&amp;O order report asked for with the cash window's refresh, through the report service.</summary>
        private void NFOrderReportRequest(string windowName)
        {
            RequestUtilityNew.ObjRequestUtilityNew.RequestReport(ReportsName.NCFOOrderReport);
        }

        /// <summary>A report's ledger or end-of-day page, in a browser window over the main window.</summary>
        private void OpenLedgerReport(string link, Constants.BrowserOption option, string title, string caption)
        {
            WebLinks.OpenLink(MainWindow.Reference, title, link);
        }

        /// <summary>The fund transfer page, in a browser window over the main window.</summary>
        private void FundTransfer()
        {
            WebLinks.OpenLink(MainWindow.Reference, "Fund Transfer", WebLinks.LinkFundTransferWindow(string.Empty).ToString());
        }

        /// <summary>
        /// A limit of a report clicked: the DP and pledge transfers open the DP to pledge transactions, any other the
        /// cash limit statement.
        /// </summary>
        private void LimitMouseUp(ReportsName report, string windowName)
        {
            if (report == ReportsName.DPToMarginStatus || report == ReportsName.MarginToDPStatus)
                MainWindow.Reference.OpenEMFDetailsReport(null);
            else
                MainWindow.Reference.OpenCashLimitStatementRpt(null);
        }

        private void ShowAlertMsg(string message)
        {
            CustomMessageBox.CustomMessageBox.Show(message, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
        }

        private void ShowInfoMsg(string message)
        {
            CustomMessageBox.CustomMessageBox.Show(message, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
        }

        /// <summary>A report row's news: the news and events window.</summary>
        private void ShowOnlineNews(Constants.NewsNeventsModuleType module, MarketWatchItem item)
        {
            OpenNewsEvents();
        }

        /// <summary>A report's scrips in a heat map, as the scanners' heat maps open.</summary>
        private void LoadHeatMap(List<MarketWatchItem> scrips)
        {
            IgnitHeatMap_OnHeatMapClick("HeatMap", scrips);
        }

        /// <summary>A report row's scrip in a chart (the chart book's charts open as charts of their scrips).</summary>
        private void OnLoadChartbook(string chartBookName, string scripName, List<MarketWatchItem> rows)
        {
            foreach (MarketWatchItem item in rows.Take(1))
                InvokeGraph(item.ExchangeCode, item.ScripCode, true);
        }

        /// <summary>The cash margin (limit) of a customer asked for again, through the report service.</summary>
        private void CashMarginRequest(string customerId)
        {
            RequestUtilityNew.ObjRequestUtilityNew.RequestReport(ReportsName.LimitReport);
        }

        /// <summary>A report tool window's title: the report's name, and the customer it shows when one is chosen.</summary>
        private void UpdateToolWindowHeader(string text, ToolWindow toolWindow, AdminUserInfo adminUserInfo)
        {
            toolWindow.Title = adminUserInfo == null ? text : text + " - " + AdminUserInfo.GetCustNameNId(adminUserInfo);
        }

        /// <summary>The title of a report tool window of an NSE user, as UpdateToolWindowHeader.</summary>
        private void UpdateNseToolWindowHeader(string text, ToolWindow toolWindow, AdminUserInfo adminUserInfo)
        {
            UpdateToolWindowHeader(text, toolWindow, adminUserInfo);
        }

        /// <summary>The title of an F&amp;O report tool window, as UpdateToolWindowHeader.</summary>
        private void UpdateReportWindowHeader(string text, ToolWindow toolWindow, AdminUserInfo adminUserInfo)
        {
            UpdateToolWindowHeader(text, toolWindow, adminUserInfo);
        }

        /// <summary>The cash report windows made so far.</summary>
        private IEnumerable<CashReportWindow> CashWindows()
        {
            return new[] { AllCashRptWindow, CashOrderRptWindow, CashNetPosRptWindow, CashDPSRRptWindow, cashLimitstmtRptWindow, cashCaObligationRptWindow,
                cashShareObligationRptWindow, CashDPDetailsRptWindow, CashSRDetailsRptWindow, CashIntradayLmtRptWindow, CashEMFToDPDetailsRptWindow,
                CashEMFDetailsRptWindow, cashUnsettledRptwindow }.Where(window => window != null);
        }
    }

    /// <summary>
    /// The report tool windows of the main window's dock site, as the report openers find them
    /// (TradeTigerClient.UpdateHeaderInformation, SendReqForOpenDetailsRpts).
    /// </summary>
    internal sealed class WindowsAccess
    {
        public static readonly WindowsAccess Instance = new WindowsAccess();

        public DockSite DockSite
        {
            get { return MainWindow.Reference.dockSiteMain; }
        }

        public Dispatcher DockSiteDispatcher
        {
            get { return DockSite.Dispatcher; }
        }

        /// <summary>
        /// The docked tool window of a report: the one keyed by the report's name, else the one whose cash report window
        /// shows the report; null when none is open. The small report tabs stand in the same dock site.
        /// </summary>
        public ToolWindow ConvertTabToToolWindow(ReportsName report, bool isSmallReport)
        {
            return DockSite.ToolWindows.FirstOrDefault(window => window.Key == report.ToString())
                ?? DockSite.ToolWindows.FirstOrDefault(window => window.Content is CashReportWindow && ((CashReportWindow)window.Content).ReportType == report);
        }
    }
}
