using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The tick the main window's price alert tool (MainWindow.ToolsPriceAlert_Click) seeds itself from.
    /// </summary>
    public abstract partial class Tick
    {
        /// <summary>The tick of the selected row of a market watch; null when no row is selected.</summary>
        public static Tick GetLTP(MarketWatchControl marketWatch)
        {
            return marketWatch.SelectedMWItem == null ? null : marketWatch.SelectedMWItem.Tick;
        }
    }
}
