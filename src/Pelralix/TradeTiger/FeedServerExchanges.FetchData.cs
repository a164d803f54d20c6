using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The helpers of the scrip data look-up (MasterData_OnFetchScripData).
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The exchange and scrip code of one scrip data look-up, with the tests that find the market index of that
        /// code on the exchange when the exchange's scrip master does not hold it.
        /// </summary>
        private sealed class FetchData
        {
            public string scripCode;
            public string exchangeName;

            /// <summary>Finds the index of the scrip code on the commodity exchange looked up.</summary>
            public Func<KeyValuePair<string, MarketIndex>, bool> predicate
            {
                get { return IsIndexOfScrip; }
            }

            /// <summary>Finds the index of the scrip code on the currency-spot exchange looked up.</summary>
            public Func<KeyValuePair<string, MarketIndex>, bool> csxPredicate
            {
                get { return IsIndexOfScrip; }
            }

            /// <summary>Finds the index of the scrip code on the NX exchange looked up.</summary>
            public Func<KeyValuePair<string, MarketIndex>, bool> dgcxPredicate
            {
                get { return IsIndexOfScrip; }
            }

            /// <summary>An index entry is the scrip's when its key is the scrip code and it is of the exchange looked up.</summary>
            private bool IsIndexOfScrip(KeyValuePair<string, MarketIndex> entry)
            {
                return entry.Value != null && entry.Key == scripCode && entry.Value.ExchangeName == exchangeName;
            }
        }

        /// <summary>
        /// Builds the index record that a scrip data look-up returns in place of a scrip record.
        /// </summary>
        private static class FetchDataMA
        {
            /// <summary>An index record with the last value, the change and the percent change; name is its name.</summary>
            public static object GetBse30Index(float ltp, float changePoints, float changePercent, string name)
            {
                MarketIndex index = new MarketIndex();
                index.LTP = ltp;
                index.ChangePoints = changePoints;
                index.ChangePercent = changePercent;
                index.IndexName = name;
                return index;
            }
        }
    }
}
