using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Matches the open order report windows (cash and F&amp;O) of the main dock site to the lock: hidden while
        /// the terminal is locked, shown again once it is unlocked (DisplayRptOnLockUnlock).
        /// </summary>
        private static void DisplayOrderReportsOnLockUnlock()
        {
            foreach (ToolWindow toolWindow in MainWindow.Reference.dockSiteMain.ToolWindows)
            {
                if (!toolWindow.IsOpen)
                    continue;
                CashReportWindow cashReport = toolWindow.Content as CashReportWindow;
                if (cashReport != null)
                {
                    if (Constants.IsTerminalLocked)
                        cashReport.HideReport();
                    else
                        cashReport.ShowReport(null);
                }
                FNOReportWindow fnoReport = toolWindow.Content as FNOReportWindow;
                if (fnoReport != null)
                {
                    if (Constants.IsTerminalLocked)
                        fnoReport.HideReport();
                    else
                        fnoReport.ShowReport(null);
                }
            }
        }
    }
}
