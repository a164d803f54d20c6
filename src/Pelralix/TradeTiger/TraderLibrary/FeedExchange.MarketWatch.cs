using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TraderLibrary
{
    /// <summary>
    /// The map of the exchange's scrips to the market watches that show them (ScripInMarketWatch): AddRemoveMarketWatchList
    /// and AddRemoveScrip, which the client's market watch add and removal (FeedServerExchanges, the main window's
    /// market watch handlers) call.
    /// </summary>
    public abstract partial class FeedExchange
    {
        public void AddRemoveMarketWatchList(string scripCode, string marketWatchName, bool isAdded)
        {
            try
            {
                // An entry is created even when removing, and lists are never dropped when they
                // become empty. Adding the same window twice keeps a single copy.
                if (!ScripInMarketWatch.ContainsKey(scripCode))
                    ScripInMarketWatch.Add(scripCode, new List<string>());
                List<string> marketWatchNames = ScripInMarketWatch[scripCode];

                if (isAdded && !marketWatchNames.Contains(marketWatchName))
                {
                    marketWatchNames.Add(marketWatchName);
                }
                else if (!isAdded)
                    marketWatchNames.Remove(marketWatchName);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, exc.Message);
            }
        }

        /// <summary>
        /// Adds a scrip to a market watch, or removes it from one (AddRemoveMarketWatchList); true when the scrip's feed is
        /// to change: it was in no watch before the add, or is in none after the removal.
        /// </summary>
        public bool AddRemoveScrip(string scripCode, string marketWatchName, bool isAdded)
        {
            List<string> marketWatchNames;
            bool wasWatched = ScripInMarketWatch.TryGetValue(scripCode, out marketWatchNames) && marketWatchNames.Count > 0;
            AddRemoveMarketWatchList(scripCode, marketWatchName, isAdded);
            return isAdded ? !wasWatched : wasWatched && ScripInMarketWatch[scripCode].Count == 0;
        }
    }
}
