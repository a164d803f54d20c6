using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The redraws the theme menu items ask for once a theme is loaded (MainWindow.OrderPanelLayout). The views
    /// read their colours from the theme's brushes when they draw, so a redraw of the main window's
    /// open tool windows shows them in the new theme; the market watch, order book, trade book, net
    /// position and market depth windows are not kept apart from the others, so each redraw takes every open window.
    /// </summary>
    public static partial class ThemeManager
    {
        /// <summary>Redraws the market watch windows in the current theme.</summary>
        public static void RefreshMarketWatch() { RedrawToolWindows(); }

        /// <summary>Redraws the order book windows in the current theme.</summary>
        public static void RefreshOrderBook() { RedrawToolWindows(); }

        /// <summary>Redraws the trade book windows in the current theme.</summary>
        public static void RefreshTradeBook() { RedrawToolWindows(); }

        /// <summary>Redraws the net position windows in the current theme.</summary>
        public static void RefreshNetPosition() { RedrawToolWindows(); }

        /// <summary>Redraws the market depth windows in the current theme.</summary>
        public static void RefreshMarketDepth() { RedrawToolWindows(); }

        /// <summary>Redraws the open tool windows of the main window's dock site.</summary>
        private static void RedrawToolWindows()
        {
            MainWindow window = MainWindow.Reference;
            if (window == null || window.dockSiteMain == null)
                return;
            foreach (ToolWindow toolWindow in window.dockSiteMain.ToolWindows)
                toolWindow.InvalidateVisual();
        }
    }
}
