/*
 * Provides small predicates that compare market watch items, module map entries and subscription
 * counts, plus a check that logs an invalid-item condition rather than passing it to the caller.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Ticker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {




        private static bool IsSameMarketWatchItem(MarketWatchItem e, MarketWatchItem item)
        {
            // Items match only when both exchange and scrip code are equal; a different exchange
            // returns false without comparing codes.
            if (e.Exchange == item.Exchange)
            {
                return e.ScripCode == item.ScripCode;
            }
            return false;
        }


        private static bool IsModuleKey(KeyValuePair<string, List<Constants.TTModules>> e, string key)
        {
            return e.Key == key;
        }


        private void ValidateMarketWatchItem(MarketWatchItem e, bool hasInvalidItem)
        {
            try
            {
                if (hasInvalidItem)
                {
                    // Caught by the general handler below and written to the log, so it does not
                    // propagate to the caller.
                    throw new Exception("Invalid market watch item");
                }
            }
            catch (IndexOutOfRangeException e2)
            {
                Logger.Logger.GetInstance.WriteException(e2);
            }
            catch (Exception e4)
            {
                Logger.Logger.GetInstance.WriteException(e4);
            }
        }












        private static bool IsSubscribedCount(KeyValuePair<string, int> e, string count)
        {
            // Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
            // text; for example, "5" matches an entry whose value is 5.
            return e.Value == Convert.ToInt32(count);
        }
    }
}
