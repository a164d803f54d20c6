using System.Collections;

namespace Pelralix.TradeTiger.Global
{
    public static partial class MarketData
    {
        /// <summary>
        /// The scrip of the code in the master of the exchange (its short or feed code, its name as
        /// XMLSerializationHelper reads it, or its segment code in a saved scrip list as
        /// MarketWatchControl.AsyncLoadScripList reads it); null when the exchange has no master here
        /// or the code is not in it.
        /// </summary>
        public static object FetchScrip(string exchange, string scripCode)
        {
            IDictionary master;
            switch (exchange)
            {
                case "NC": case "NSE": case "NCO": master = NCScripmaster; break;
                case "BC": case "BSE": case "BCO": master = BCScripmaster; break;
                case "NF": case "NSEFO": case "NFO": master = NFScripmaster; break;
                case "BF": case "BSEFO": case "BFO": master = BFScripmaster; break;
                case "NR": case "CDS": case "NSECURR": case "CDX-NF": master = NRScripmaster; break;
                case "RM": case "MCXCURR": case "CDX-RM": master = RMScripmaster; break;
                case "MX": case "MCX": case "BMX": master = MXScripmaster; break;
                case "NX": case "NCDEX": case "NMX": master = NXScripmaster; break;
                case "MF": master = MFScripmaster; break;
                default: return null;
            }
            return scripCode != null && master.Contains(scripCode) ? master[scripCode] : null;
        }

        public static object GetScripfromCode(string scripCode, string exchange) { return FetchScrip(exchange, scripCode); }

        /// <summary>Whether the derivative master already holds an entry under this key.</summary>
        public static bool IsValueExist(string key) { return key != null && NFScripmaster.ContainsKey(key); }
    }
}
