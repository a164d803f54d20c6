using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The arbitrage view's symbol data: the symbols of each exchange that the view pairs, as the
    /// feed's reverse scrip master of that exchange gives them.
    /// </summary>
    public static class ArbitrageView
    {
        /// <summary>
        /// Sets the symbol data of one exchange in the arbitrage collection to the exchange's
        /// freshly loaded reverse scrip master.
        /// </summary>
        public static void UpdateSymbolData(Exchange exchange, Dictionary<Exchange, Dictionary<string, string>> arbitrage, Dictionary<string, string> reverseScripMaster)
        {
            if (arbitrage == null || reverseScripMaster == null)
            {
                return;
            }
            lock (arbitrage)
            {
                arbitrage[exchange] = reverseScripMaster;
            }
        }
    }
}
