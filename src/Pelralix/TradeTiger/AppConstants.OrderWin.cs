namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Tool window keys and the message that the ribbon's import, heat map and quick buy/sell handlers (MainWindow.Import_click, mnuItemHeatap_Click, HBid_Click and the other quick order handlers)
    /// read.
    /// </summary>
    public static partial class AppConstants
    {
        /// <summary>
        /// The start of a heat map tool window's key: the market watch heat map opens under "Heatmap~" and a number
        /// (mnuItemHeatap_Click), and the quick order buttons leave such a window out of their routing.
        /// </summary>
        public const string TOOLWND_KEY_HEATMAP = "Heatmap~";

        /// <summary>The start of a market watch heat map window's key, left out of the quick order buttons' routing.</summary>
        public const string TOOLWND_KEY_MARKETWATCH_HEATMAP = "TOOLWND_KEY_MARKETWATCH_HEATMAP";

        /// <summary>The key of the import scrip list's tool window (Import_click).</summary>
        public const string EXCEL_IMPORT = "EXCEL_IMPORT";

        /// <summary>The message the quick order buttons show while the order server is not ready.</summary>
        public const string ORDER_SERVER_NOT_READY = "ORDER_SERVER_NOT_READY";

        /// <summary>The key of the stock ideas feature link's window; a quick order there opens the alert-to-trade window.</summary>
        public const string FEATURE_LINK_STOCKIDEAS = "FEATURE_LINK_STOCKIDEAS";

        /// <summary>The key of the alert-to-trade tool window.</summary>
        public const string TOOLWND_KEY_ALERTTRADE = "TOOLWND_KEY_ALERTTRADE";

        /// <summary>The key of the strategy view's tool window; a quick order there is placed on the stock ideas.</summary>
        public const string TOOLWND_KEY_STRATEGYVIEW = "TOOLWND_KEY_STRATEGYVIEW";
    }
}
