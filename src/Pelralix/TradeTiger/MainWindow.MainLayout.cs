using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The main window's dock layout (dockSiteMain, where the Create*ToolWindow openers dock their tool
        /// windows); TradeTigerClient.InvokeStgyMarketDepth keeps the strategy depth windows among its tabs.
        /// </summary>
        internal DockSite MainLayout
        {
            get { return dockSiteMain; }
        }
    }
}
