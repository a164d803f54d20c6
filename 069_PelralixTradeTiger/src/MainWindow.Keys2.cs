namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The panel names, message texts and option-chain action names that the keyboard shortcuts (.59) compare
        /// and show where Constants holds no name of the same meaning: no file gives their texts, so each is valued
        /// by its own name, as Global's Constants.12 values the names it holds. OptionChainDepthAction is the action
        /// that the client's option-chain handler (TradeTigerClient.44) opens a depth for.
        /// </summary>
        private static class Strings
        {
            internal const string WndAddPortfolioScrip = "WndAddPortfolioScrip";
            internal const string WndAddScrip = "WndAddScrip";
            internal const string WndChart = "WndChart";
            internal const string WndFnO = "WndFnO";
            internal const string WndGlobalMarketWatch = "WndGlobalMarketWatch";
            internal const string WndPortfolio = "WndPortfolio";
            internal const string WndScanner = "WndScanner";
            internal const string GMW_EMPTY_MSG = "GMW_EMPTY_MSG";
            internal const string GMW_TITLE = "GMW_TITLE";
            internal const string NETWORK_UNAVAILABLE_MSG = "NETWORK_UNAVAILABLE_MSG";
            internal const string OptionChainDepthAction = "marketdepth";
            internal const string OptionChainGraphAction = "OptionChainGraphAction";
            internal const string OptionSheetExchange = "OptionSheetExchange";
            internal const string ChartExchange = "ChartExchange";
        }

        /// <summary>
        /// The titles of the Daring Info Kit and Derivative Digest links (.60): no file gives their texts, so each is
        /// valued by its own name.
        /// </summary>
        private static class StrRes
        {
            internal const string DAILY_DIGEST = "DAILY_DIGEST";
            internal const string DERIVATIVE_DIGEST = "DERIVATIVE_DIGEST";
        }
    }
}
