using System.Collections;

namespace Pelralix.TradeTiger.Global
{
    public static partial class MarketData
    {
        /// <summary>
        /// The scrip of the code in the master of the exchange (its short or feed code); null when the
        /// exchange has no master here or the code is not in it.
        /// </summary>
        public static object FetchScrip(string exchange, string scripCode)
        {
            IDictionary master;
            switch (exchange)
            {
                case "NC": case "NSE": master = NCScripmaster; break;
                case "BC": case "BSE": master = BCScripmaster; break;
                case "NF": master = NFScripmaster; break;
                case "BF": master = BFScripmaster; break;
                case "NR": case "CDS": master = NRScripmaster; break;
                case "RM": master = RMScripmaster; break;
                case "MX": master = MXScripmaster; break;
                case "NX": master = NXScripmaster; break;
                case "MF": master = MFScripmaster; break;
                default: return null;
            }
            return scripCode != null && master.Contains(scripCode) ? master[scripCode] : null;
        }

        public static object GetScripfromCode(string scripCode, string exchange) { return FetchScrip(exchange, scripCode); }
    }
}
