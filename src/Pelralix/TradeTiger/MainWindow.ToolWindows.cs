using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>The tool windows the screens open in, made when each screen is first opened.</summary>
        internal ToolWindow NewsDocWindow, ToolAlertForScrip, ToolAlertGroup, ToolAlertList,
            ToolCashOrderRptDetails, ToolCashOrderRptDetailsAdmin, ToolDerihOrderRptDetails,
            ToolDerihOrderRptDetailsAdmin, ToolEMFDashBoard, ToolFundTransferWindow, toolHLUpdate,
            toolIgniteHLWatch, ToolIgniteMentorReport, ToolIgnitePerformanceChart, ToolIgnitePerformanceRpt,
            ToolMFBrowserWindow, toolOptionChain, toolResearchCallCentral, toolResearchStockIdeas,
            toolRsHistogram, toolTradeCalculator, ToolWindowScanner, ToolWndAdminReport,
            ToolWndAdvMarketSummary, ToolWndAllCashReport, ToolWndAllDerivativesReport, toolWndBulkOrder,
            ToolWndCA, ToolWndCashDPSRReport, ToolWndCashNetPosReport, ToolWndCashObligationReport,
            ToolWndCashOrderReport, ToolWndCashReport, ToolWndCommLimitReport, ToolWndcurrencyLimitstmtReport,
            ToolWndDeriOrderReport, ToolWndDOCF, ToolWndDPDetailsRepoert, toolWndDynamicRep,
            toolWndDynamicRepRun, ToolWndEarnings, ToolWndEMFDetailsReport, ToolWndEMFToDPDetailsReport,
            ToolWndExcerciseAssignReport, ToolWndFNOReport, ToolWndIntradayLmtReport, ToolWndLimitSmtReport,
            toolwndLoginNew, ToolWndMFReport, ToolWndNewsNEvents, ToolWndOrder, ToolWndOrderNew,
            ToolWndPositionAnalysisReport, ToolWndRohitScanner, ToolWndShareObligationReport,
            ToolWndSRDetailsReport, ToolWndTurnOverReport, ToolWndULWiseReport, ToolWndUnsettledPosReport;

        /// <summary>
        /// Escape closes the active docked window while it is a document, as the other tool window key handlers do.
        /// </summary>
        internal void ToolWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && dockSiteMain.ActiveWindow != null && dockSiteMain.ActiveWindow.State == DockingWindowState.Document)
                DockSiteWindowCommands.CloseWindow(dockSiteMain.ActiveWindow);
        }
    }
}
