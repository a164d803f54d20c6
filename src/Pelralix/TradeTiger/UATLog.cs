using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The user-activity note that the menu handlers write when they open a module (MainWindow's research menu
    /// handlers, such as ToolsRsrchPerformance_Click, and MainWindow.ToolsStockView_Click: UATLog.WriteUAT(this, key, "")).
    /// </summary>
    public static class UATLog
    {
        /// <summary>
        /// Notes that owner opened the module named by key, with detail (empty or null for most menus). There is no
        /// activity record these notes go out in, so the key and detail are written to the debug log.
        /// </summary>
        public static void WriteUAT(Window owner, string key, string detail = null)
        {
            GeneralEvents.Reference.Debug("UAT | " + key + " | " + detail);
        }
    }
}
