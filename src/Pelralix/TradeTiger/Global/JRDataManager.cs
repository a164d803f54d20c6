namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The data manager of the advisory (AdvisorialOn) build, which FeedServerExchanges asks to request and load its
    /// data before it connects the feed in that build.
    /// </summary>
    public static class JRDataManager
    {
        /// <summary>
        /// The advisory build's request and load of its data for a trade status. The program keeps no advisory data
        /// store, so there is nothing to request or load.
        /// </summary>
        public static void RequestandLoadData(Constants.TradeStatus status)
        {
        }
    }
}
