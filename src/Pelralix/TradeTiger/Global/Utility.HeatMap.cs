using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The heat map's segments (the names its segment box lists) and the exchange codes of their scrips.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// The heat map segment of an exchange code: NC Cash, BC BSE, MX Commodity, MC Currency, NF Derivative.
        /// </summary>
        public static string GetExchangeStringByEnum(string exchangeCode)
        {
            switch (exchangeCode)
            {
                case "NC": return "Cash";
                case "BC": return "BSE";
                case "MX": return "Commodity";
                case "MC": return "Currency";
                case "NF": return "Derivative";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The exchange code of a heat map segment (the reverse of GetExchangeStringByEnum).
        /// </summary>
        public static string GetExchangeEnumByString(string segment)
        {
            switch (segment)
            {
                case "Cash": return "NC";
                case "BSE": return "BC";
                case "Commodity": return "MX";
                case "Currency": return "MC";
                case "Derivative": return "NF";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The exchange time cut to whole seconds and moved on by the given seconds: a heat map tile
        /// keeps its up/down marker until the exchange clock passes it.
        /// </summary>
        public static DateTime GetFormattedExchangeTimeToSeconds(ref DateTime exchangeTime, int seconds)
        {
            DateTime time = new DateTime(exchangeTime.Year, exchangeTime.Month, exchangeTime.Day, exchangeTime.Hour, exchangeTime.Minute, exchangeTime.Second);
            return time.AddSeconds(seconds);
        }

        /// <summary>
        /// The exchange of an exchange code (NC, BC, NF …), as the alert-to-trade's AppManager.GetExchange reads it.
        /// </summary>
        public static Exchange GetExchangeByCode(string exchangeCode)
        {
            Exchange result;
            Enum.TryParse(exchangeCode, true, out result);
            return result;
        }

        /// <summary>
        /// The watch items of the given scrips with their names from the scrip masters (the heat map's
        /// tiles added to a market watch and its activity log).
        /// </summary>
        public static List<MarketWatchItem> GetMktWatchItemInfo(List<MarketWatchItem> items)
        {
            List<MarketWatchItem> lstItems = new List<MarketWatchItem>();
            foreach (MarketWatchItem item in items)
            {
                string name = MarketData.GetScripNameFromScripCode(item.ScripCode);
                lstItems.Add(new MarketWatchItem { Exchange = item.Exchange, ScripCode = item.ScripCode, ScripName = name, Description = name });
            }
            return lstItems;
        }

        /// <summary>
        /// Whether a derivative contract's expiry date has passed.
        /// </summary>
        public static bool IsOptionExpired(string exchangeCode, string scripCode)
        {
            DerScripMaster scrip = MarketData.FetchScrip(exchangeCode, scripCode) as DerScripMaster;
            return scrip != null && scrip.ExpirationDate.Date < DateTime.Today;
        }
    }
}
