using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Scrip codes from the symbol lists that MarketData keeps per exchange (its reverse scrip masters, name to code).
    /// </summary>
    public static class XMLSerializationHelper
    {
        /// <summary>
        /// The code the exchange's reverse scrip master holds for the symbol; empty when it holds none.
        /// </summary>
        public static string GetSymbolDataIsinfromSymbol(string exchange, string symbol)
        {
            Dictionary<string, string> master;
            switch (exchange)
            {
                case "NSE": case "NC": master = MarketData.ReverseNCScripMaster; break;
                case "NSEFO": case "NF": master = MarketData.ReverseNFScripMaster; break;
                case "NSECURR": case "NR": master = MarketData.ReverseNRScripMaster; break;
                case "BSE": case "BC": master = MarketData.ReverseBCScripMaster; break;
                case "BSEFO": case "BF": master = MarketData.ReverseBFScripMaster; break;
                case "MCX": case "MX": master = MarketData.ReverseMXScripMaster; break;
                case "MCXCURR": case "RM": master = MarketData.ReverseRMScripMaster; break;
                case "NCDEX": case "NX": master = MarketData.ReverseNXScripMaster; break;
                case "MF": master = MarketData.ReverseMFScripMaster; break;
                default: return string.Empty;
            }
            string code;
            return symbol != null && master.TryGetValue(symbol, out code) ? code : string.Empty;
        }
    }
}
