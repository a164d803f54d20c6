using StringTable = global::TradeTiger.StringTable;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the client's PopulateOrder calls on the main window.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The order last opened in the order window as a fresh market or normal order (RecentOrder).
        /// </summary>
        private IOrder recentOrder;

        /// <summary>
        /// Gives the order tool window (ToolWndOrder, the client's order control) the header passed in, when it
        /// is open.
        /// </summary>
        public void ChangeWindowHeader(string header)
        {
            if (ToolWndOrder != null)
            {
                ToolWndOrder.Title = header;
            }
        }

        /// <summary>
        /// Puts the order tool window in the main dock site with the client's order control, under the order
        /// window's key, unless the given window already stands there. The exchange is that of the order shown.
        /// </summary>
        public void ToolWindowsFunctions(ToolWindow toolWindow, Exchange exchange)
        {
            if (toolWindow == null || !dockSiteMain.ToolWindows.Contains(toolWindow))
            {
                TradeTigerClient.Reference.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
            }
        }

        /// <summary>
        /// Keeps the order as the recent order: the last one opened in the order window.
        /// </summary>
        public void RecentOrder(IOrder order)
        {
            recentOrder = order;
        }
    }
}
