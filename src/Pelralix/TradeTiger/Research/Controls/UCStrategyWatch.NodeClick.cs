using System.Windows;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCStrategyWatch
    {
        /// <summary>
        /// A click on a research call node of the watch; the client opens the call it shows (TradeTigerClient.OnResearchNodeClick).
        /// </summary>
        public event RoutedEventHandler NodeClick;
    }
}
