using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Research.Controls;

namespace Pelralix.TradeTiger
{
    /// <summary>The stock ideas panel's helpers that MainWindow.CreateResearchStockIdeaToolWindow calls.</summary>
    internal static class UDIdeaGenerator
    {
        /// <summary>
        /// Readies the stock ideas panel for the ribbon tab it is opened from (the research tab or the investor tab).
        /// A ribbon tab is mapped to none of the panel's tabs; the idea type the opener is given selects it
        /// (UCStockIdeas.SetSelectedTab), so this selects none.
        /// </summary>
        internal static void StockIdeaGetTabItem(UCStockIdeas stockIdeas, RibbonTab selectedTab)
        {
        }
    }

    /// <summary>The helpers MainWindow.ToolsRschLegendsSettings_Click reads a ribbon button's tag through.</summary>
    internal static class TradeObjectHelper
    {
        /// <summary>The common form of a ribbon button's tag: the tag itself.</summary>
        internal static object ToCommonType(object value)
        {
            return value;
        }
    }
}
