using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The ticker entry of a scrip that FeedServerExchanges.GetMarketWatchScripInTicker asks for by its code.
    /// </summary>
    internal static class ValueprovidersDS68
    {
        /// <summary>
        /// The ticker entry of the scrip code: the code and, from the tick of the first feed exchange whose market watch
        /// holder keeps the code (in the order the ticker's segments list them), its exchange, name, last price and change
        /// in percent; only the code when none keeps it.
        /// </summary>
        internal static TickerData GetTickerData(string scripCode)
        {
            TickerData tickerData = TickerData.InitialiseTicker();
            tickerData.ScripKey = scripCode;
            FeedServerExchanges exchanges = TradeTigerClient.Reference.FeedServerExchanges;
            foreach (FeedExchange exchange in new FeedExchange[] { exchanges.NCExchange, exchanges.BCExchange, exchanges.NFExchange, exchanges.BFExchange, exchanges.RNExchange, exchanges.MXExchange, exchanges.NXExchange })
            {
                MarketWatchVO held;
                if (exchange != null && exchange.AddedMarketWatch.TryGetValue(scripCode, out held) && held.Tick != null)
                {
                    tickerData.Exchange = held.Tick.ExchangeName;
                    tickerData.ScripName = held.Tick.ScripName;
                    tickerData.LTP = held.Tick.LTP.ToString();
                    tickerData.PercentChange = held.Tick.PerChange;
                    break;
                }
            }
            return tickerData;
        }
    }
}
