namespace Pelralix.TradeTiger.Ticker
{
    /// <summary>
    /// One scrip's entry in the ticker (members as FeedServerExchanges' ticker builders use them).
    /// </summary>
    public class TickerData
    {
        /// <summary>The exchange the scrip is listed on.</summary>
        public string Exchange { get; set; }

        /// <summary>The scrip's key in its exchange's master; the ticker's entries are keyed by it.</summary>
        public string ScripKey { get; set; }

        public string ScripName { get; set; }

        /// <summary>The last traded price as shown; filled only while the scrip is in a market watch.</summary>
        public string LTP { get; set; }

        /// <summary>The change from the close in percent, as the scrip's tick gives it (Tick.PerChange).</summary>
        public float PercentChange { get; set; }

        /// <summary>A new entry with nothing filled, to which the builders add the scrip and, where known, its prices.</summary>
        public static TickerData InitialiseTicker()
        {
            return new TickerData();
        }
    }
}
