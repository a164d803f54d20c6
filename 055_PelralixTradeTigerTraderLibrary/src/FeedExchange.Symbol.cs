using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.TraderLibrary
{
    /// <summary>
    /// The look-up of a scrip's market watch entry that the client's screens read (the scanner's alert and option chain),
    /// and the scrip names that the span calculator lists.
    /// </summary>
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Gives the market watch entry (with its tick) that this exchange holds for a token; false and null when the
        /// token is not in its market watch.
        /// </summary>
        public bool GetSymbol(string token, out MarketWatchVO symbol)
        {
            symbol = null;
            Dictionary<string, MarketWatchVO> marketWatch = AddedMarketWatch;
            return token != null && marketWatch != null && marketWatch.TryGetValue(token, out symbol);
        }

        /// <summary>
        /// The exchange's scrip names by code, its reverse master (name to code) inverted, as the span calculator lists
        /// them (TradeTigerClient's OnLoadScripForSpanCalc handler); null while the master holds no scrip.
        /// </summary>
        public Dictionary<string, string> ScripNamesByCode()
        {
            Dictionary<string, string> reverseMaster = ReverseScripMaster;
            return reverseMaster == null || reverseMaster.Count == 0 ? null : reverseMaster.ToDictionary(entry => entry.Value, entry => entry.Key);
        }
    }
}
