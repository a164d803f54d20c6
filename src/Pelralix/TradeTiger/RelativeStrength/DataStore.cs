using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// The two indices a relative strength reply is measured against (the all and the selective
    /// index of the screen), their constituent scrips, and the period text of a reply.
    /// </summary>
    public static class DataStore
    {
        public static string NiftyToken { get { return SAConstants.IndexCodeAll; } }

        public static string SensexToken { get { return SAConstants.IndexCodeSelective; } }

        /// <summary>
        /// The scrips of the index on the given exchanges; an index that is not loaded has none.
        /// </summary>
        public static IEnumerable<MarketWatchItem> GetSpotMarketItem(string indexToken, string[] exchange)
        {
            return (indexToken == null ? null : TradeCalc.GetScripsFromIndex(indexToken, exchange)) ?? Enumerable.Empty<MarketWatchItem>();
        }

        /// <summary>
        /// A date in one of the reply's forms is shown as dd MMM yyyy; any other text is kept.
        /// </summary>
        public static string GetExpiryDateFromString(string value)
        {
            DateTime date;
            if (value != null && DateTime.TryParseExact(value.Trim(), new[] { "yyyyMMdd", "dd-MM-yyyy", "dd/MM/yyyy", "dd MMM yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);
            }
            return value;
        }
    }

    /// <summary>
    /// The user-defined baskets: each key holds the constituent rows received for it.
    /// </summary>
    public static class DefinedIndicesDB
    {
        public static Dictionary<string, List<UserDefResponse>> USER_DEFINED_INDICES = new Dictionary<string, List<UserDefResponse>>();
    }
}
