using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Collections the program shares between the feed and its screens.
    /// </summary>
    public static partial class GlobalCollections
    {
        /// <summary>The arbitrage view's symbol data by exchange (ArbitrageView.UpdateSymbolData).</summary>
        public static readonly Dictionary<Exchange, Dictionary<string, string>> DicArbitrage = new Dictionary<Exchange, Dictionary<string, string>>();
    }
}
