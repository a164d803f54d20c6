using System.Windows;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Makes a tool window in the dock site under the given key (CreateHeatMapToolWindow): its title and
        /// content as given; the caller floats and places it.
        /// </summary>
        private ToolWindow CreateWindowTool(DockSite dockSite, string key, string title, ImageSource image, object content)
        {
            ToolWindow toolWindow = new ToolWindow();
            toolWindow.Key = key;
            toolWindow.Title = title;
            toolWindow.Content = content;
            dockSite.ToolWindows.Add(toolWindow);
            return toolWindow;
        }

        /// <summary>
        /// Opens the normal order window filled from the given order (a heat map tile's buy/sell), as the option chain's
        /// single order does (AdvOptionChain_MnuClickSendSingleOrder).
        /// </summary>
        internal void OpenNormalOrder(IOrder order)
        {
            TradeTigerClient.Reference.PopulateOrder(order, null, OrderInvoke.Default, 0);
        }
    }
}
