using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using System.Collections.Generic;
using System.Windows;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Opens a report in its tool window of the main dock site, as the market depth window opens: a new docked tool
        /// window keyed by the report's name holding the report's view, else the one already open; isActivate brings it to
        /// the front. The all cash window, which shows whichever cash report was chosen last, has one tool window of its
        /// own. The customer the report is opened for is kept with OrderRptUtility's report customer ids. The tool window
        /// of a cash report window is kept where the client's RefreshReports finds it (SetReportToolWindow).
        /// </summary>
        public void OpenNewReportWindow(ReportsName report, bool isActivate, string custID = null)
        {
            if (custID != null && OrderRptUtility.GetCustIdOfReport(report) == null)
                OrderRptUtility.AddRptCustIds(report, custID);
            object view = ReportView(report);
            string key = view == TradeTigerClient.Reference.AllCashRptWindow ? nameof(TradeTigerClient.AllCashRptWindow) : report.ToString();
            ToolWindow toolWnd;
            if (!DockSite.GetIsToolWindowOpened(dockSiteMain, key))
            {
                toolWnd = new ToolWindow();
                toolWnd.Content = view;
                toolWnd.KeyUp += ToolWindow_KeyUp;
                toolWnd.Title = key;
                toolWnd.TabText = key;
                toolWnd.Key = key;
                toolWnd.Name = key;
                DockSite.GetDockedToolWindows(dockSiteMain).Add(toolWnd);
            }
            else
            {
                toolWnd = DockSite.GetToolWindow(dockSiteMain, key);
            }
            SetReportToolWindow(view, toolWnd);
            if (isActivate)
                toolWnd.Activate();
        }

        /// <summary>
        /// Keeps the tool window of a cash report window in the field that the client's RefreshReports reads for it
        /// (ToolWndAllCashReport, ToolWndCashOrderReport, ToolWndCashNetPosReport, ToolWndCashDPSRReport).
        /// </summary>
        void SetReportToolWindow(object view, ToolWindow toolWnd)
        {
            TradeTigerClient client = TradeTigerClient.Reference;
            if (view == client.AllCashRptWindow)
                ToolWndAllCashReport = toolWnd;
            else if (view == client.CashOrderRptWindow)
                ToolWndCashOrderReport = toolWnd;
            else if (view == client.CashNetPosRptWindow)
                ToolWndCashNetPosReport = toolWnd;
            else if (view == client.CashDPSRRptWindow)
                ToolWndCashDPSRReport = toolWnd;
        }

        /// <summary>
        /// The view a report shows: the client's derivative report window of that report (made on first use; other
        /// derivative reports show the all derivatives report); a cash report shows in the cash report window the client
        /// makes, hooks and shows it in (TradeTigerClient.ShowCashReport).
        /// </summary>
        object ReportView(ReportsName report)
        {
            TradeTigerClient client = TradeTigerClient.Reference;
            switch (report)
            {
                case ReportsName.AllOrders: return client.FOOrderRptWindow ?? (client.FOOrderRptWindow = new FNOReportWindow());
                case ReportsName.TurnOverDetail: return client.TurnOverRptWindow ?? (client.TurnOverRptWindow = new FNOReportWindow());
                case ReportsName.UtilizeDetail: return client.ULWiseRptWindow ?? (client.ULWiseRptWindow = new FNOReportWindow());
                case ReportsName.CallOptionturnover: return client.ExcerciseAssignRptwindow ?? (client.ExcerciseAssignRptwindow = new FNOReportWindow());
                case ReportsName.PositionAnalysis: return client.PositionAnalysisRptWindow ?? (client.PositionAnalysisRptWindow = new FNOReportWindow());
                case ReportsName.LimitStatement:
                case ReportsName.Obligation: return client.AllDerivativesRptWindow ?? (client.AllDerivativesRptWindow = new FNOReportWindow());
                default: return client.ShowCashReport(report);
            }
        }

        /// <summary>
        /// The risk (RMS) check a report opener runs before its report opens: the report opens only in the session the
        /// log-in set (ReportData.HasSession).
        /// </summary>
        bool RmsChecking(MainWindow window)
        {
            return ReportData.HasSession(Constants.IsLoggedIn, Constants.SessionID);
        }

        /// <summary>Logs the report a window opens.</summary>
        void TraceInfo(string window, ReportsName report)
        {
            _log.Debug(window + " opens " + report);
        }

        /// <summary>The dock site the reports open in.</summary>
        DockSite ReportCollection
        {
            get { return dockSiteMain; }
        }

        /// <summary>
        /// Opens a derivative report as its siblings do: a locked terminal opens it only from a layout or after the unlock
        /// prompt succeeds; then the report's check runs and the report opens in its window, brought to the front unless
        /// it comes from a layout, and the window shows the report of the exchange (FNOReportWindow.ShowReport).
        /// </summary>
        void OpenDeriReport(ReportsName report, string custID, bool isFromLayout, string exchange = null)
        {
            if (Constants.IsTerminalLocked && !isFromLayout)
            {
                TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
                if (!IsUnlockSucces)
                    return;
            }
            if (!Constants.IsNewFOReport || !RmsChecking(this))
                return;
            OpenNewReportWindow(report, !isFromLayout, custID);
            (ReportView(report) as FNOReportWindow)?.ShowReport(report, exchange);
        }

        /// <summary>Opens the derivative orders of an exchange (OpenDeriReports, AllOrders).</summary>
        public void OpenDerivativeReports(string exchange, bool isFromLayout = false)
        {
            OpenDeriReport(ReportsName.AllOrders, null, isFromLayout, exchange);
        }

        /// <summary>Opens the derivative turnover detail of an exchange (OpenDeriReports, TurnOverDetail).</summary>
        public void OpenTurnOverDetRpt(string exchange, string custID, bool isFromLayout = false)
        {
            OpenDeriReport(ReportsName.TurnOverDetail, custID, isFromLayout, exchange);
        }

        /// <summary>Opens the derivative margin utilisation detail of an exchange (OpenDeriReports, UtilizeDetail).</summary>
        public void OpenUtilizeDetRpt(string exchange, string custID, bool isFromLayout = false)
        {
            OpenDeriReport(ReportsName.UtilizeDetail, custID, isFromLayout, exchange);
        }

        /// <summary>Opens the derivative limit statement (OpenDeriReports, LimitStatement).</summary>
        public void OpenLimitStatementRpt(string custID, bool isFromLayout = false)
        {
            OpenDeriReport(ReportsName.LimitStatement, custID, isFromLayout);
        }

        /// <summary>Opens the derivative obligation report (OpenDeriReports, Obligation).</summary>
        public void OpenObligationRpt(string custID, bool isFromLayout = false)
        {
            OpenDeriReport(ReportsName.Obligation, custID, isFromLayout);
        }

        /// <summary>Opens the call option turnover (exercise and assignment) report of an exchange (OpenDeriReports, CallOptionturnover).</summary>
        public void OpenCallReports(string exchange, string custID, bool isFromLayout = false)
        {
            OpenDeriReport(ReportsName.CallOptionturnover, custID, isFromLayout, exchange);
        }
    }

    /// <summary>The reports the current layout holds, as the report openers record them.</summary>
    internal static class LayoutMapping
    {
        internal static readonly HashSet<ReportsName> Reports = new HashSet<ReportsName>();

        /// <summary>Records a report in the current layout.</summary>
        internal static void AddtoLayoutMapping(Application application, ReportsName report, string exchange = null)
        {
            Reports.Add(report);
        }
    }

    /// <summary>The docked report windows.</summary>
    internal static class DockExtension
    {
        /// <summary>Brings the report's tool window (keyed by the report's name) to the front, if it is open.</summary>
        internal static void ActivateReport(DockSite dockSite, ReportsName report)
        {
            if (DockSite.GetIsToolWindowOpened(dockSite, report.ToString()))
                DockSite.GetToolWindow(dockSite, report.ToString()).Activate();
        }
    }
}
