namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Buy/sell side codes of the cash order book that NCOrder compares, reverses and writes.
    /// Each code is its own member name.
    /// </summary>
    public static class BuySell
    {
        public const string BUY = "BUY";
        public const string BUY_COVER = "BUY_COVER";
        public const string BUY_MARGIN = "BUY_MARGIN";
        public const string BUY_SQUAREOFF = "BUY_SQUAREOFF";
        public const string SELL = "SELL";
        public const string SELL_COVER = "SELL_COVER";
        public const string SELL_MARGIN = "SELL_MARGIN";
        public const string SELL_SQUAREOFF = "SELL_SQUAREOFF";
    }
}
