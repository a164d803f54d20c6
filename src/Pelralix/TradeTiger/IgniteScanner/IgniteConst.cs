namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The transaction codes of the feed's alert-to-trade messages that update a cover order's status
    /// (FeedServerExchanges.NCExchange_OnAlertToTrade); each holds its own name.
    /// </summary>
    public static partial class IgniteConst
    {
        public const string LF215 = "LF215";
        public const string LF210 = "LF210";
    }
}
