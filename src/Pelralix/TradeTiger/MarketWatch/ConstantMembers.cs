using System;
using System.Collections;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The lookups the Excel order sheet's validation (OrderFormat.ValidateOrder) calls. There
    /// is no map of the sheet's exchange names, so a row's exchange name is its
    /// exchange and its segment; a scrip's token is its code in that exchange's master.
    /// </summary>
    public static class ConstantMembers
    {
        public static string ExchangeHash(string exchangeName)
        {
            return exchangeName;
        }

        public static string SegmentHash(string exchangeName)
        {
            return exchangeName;
        }

        /// <summary>The code of the scrip named scripName in the exchange's master; null when none is.</summary>
        public static string GetToken(string exchange, string scripName)
        {
            IDictionary master;
            switch (exchange)
            {
                case "NC": case "NSE": master = MarketData.NCScripmaster; break;
                case "BC": case "BSE": master = MarketData.BCScripmaster; break;
                case "NF": case "NSEFO": master = MarketData.NFScripmaster; break;
                case "BF": case "BSEFO": master = MarketData.BFScripmaster; break;
                case "MX": case "MCX": master = MarketData.MXScripmaster; break;
                case "NX": case "NCDEX": master = MarketData.NXScripmaster; break;
                default: return null;
            }
            foreach (DictionaryEntry entry in master)
            {
                ScripMaster scrip = entry.Value as ScripMaster;
                if (scrip != null && string.Equals(scrip.ScripName, scripName, StringComparison.OrdinalIgnoreCase))
                    return Convert.ToString(entry.Key);
            }
            return null;
        }
    }
}
