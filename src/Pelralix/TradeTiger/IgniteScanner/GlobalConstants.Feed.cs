namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The log prefix of the feed's alert-to-trade handler (FeedServerExchanges.NCExchange_OnAlertToTrade writes it
    /// before the exception's message); it holds its own name.
    /// </summary>
    public static partial class GlobalConstants
    {
        public const string STR_EXCEPTION = "STR_EXCEPTION";
    }
}
