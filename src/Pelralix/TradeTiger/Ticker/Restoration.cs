using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ticker
{
    /// <summary>
    /// Brings back the main window's report views that the report tool's titles name (MainWindow.OnReportTitle)
    /// and the touch line after the API settings are hidden; each hands on to the main window's own opener.
    /// </summary>
    public static class Restoration
    {
        /// <summary>
        /// Docks the report tool back in the main window when its tab of the user settings is shown; returns whether
        /// it is.
        /// </summary>
        public static bool RestoringDynamicReportView(TabItem settingsTab)
        {
            bool isVisible = settingsTab != null && settingsTab.Visibility == Visibility.Visible;
            if (isVisible)
                MainWindow.Reference.OnReportActivation(false);
            return isVisible;
        }

        /// <summary>The order book's "Backup/Restore" title: the cash order list.</summary>
        public static void RestoringOpenOrderReport1(MainWindow window, object layout, bool isFromLayout)
        {
            window.OpenCashReports(ReportsName.CashOrderList);
        }

        /// <summary>The order book's "Open Orders" title: the cash trade report.</summary>
        public static void RestoringCompleteTradeBack(MainWindow window, object layout, bool isFromLayout)
        {
            window.OpenCashReports(ReportsName.CashTradeReport);
        }

        /// <summary>Brings the touch line's tool windows (the report tool's run dock site) to the front again.</summary>
        public static void RestoringTouchLine(DockSite dockSite)
        {
            foreach (ToolWindow toolWindow in dockSite.ToolWindows)
                toolWindow.Activate();
        }
    }

    /// <summary>Opens the F&amp;O report views the report tool's titles name, through the main window's derivative reports.</summary>
    public static class RestorationHandler
    {
        public static void ActivateFOReportTool(MainWindow window, ReportsName report, string category)
        {
            window.OpenDeriReports(report, category);
        }
    }
}
