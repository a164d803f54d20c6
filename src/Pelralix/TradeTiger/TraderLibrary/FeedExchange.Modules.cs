using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.TraderLibrary
{
    /// <summary>
    /// The lists of the windows (portfolio greeks watches, advance option chains) that take a scrip's ticks: the
    /// feed server's add and remove of a window's scrips keep them.
    /// </summary>
    public abstract partial class FeedExchange
    {
        public void AddRemovePortFolioGreeksWatchList(string scripCode, string portfoliogreeksWatchName, bool isAdded)
        {
            try
            {
                // The same rules apply: the entry is created on removal too, and no duplicates are
                // kept.
                if (!ScripInPortFolioGreekwatch.ContainsKey(scripCode))
                {
                    ScripInPortFolioGreekwatch.Add(scripCode, new List<string>());
                }
                List<string> marketWatchNames = ScripInPortFolioGreekwatch[scripCode];

                if (isAdded && !marketWatchNames.Contains(portfoliogreeksWatchName))
                {
                    marketWatchNames.Add(portfoliogreeksWatchName);
                }
                else if (!isAdded)
                    marketWatchNames.Remove(portfoliogreeksWatchName);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, exc.ToString());
            }
        }

        public void AddRemoveAdvanceOptionChainList(string scripCode, string AdvanceOptionChainName, bool isAdded)
        {
            try
            {
                // The same rules apply: the entry is created on removal too, and no duplicates are
                // kept.
                if (!ScripInAdvanceOptionChain.ContainsKey(scripCode))
                    ScripInAdvanceOptionChain.Add(scripCode, new List<string>());
                List<string> marketWatchNames = ScripInAdvanceOptionChain[scripCode];

                if (isAdded && !marketWatchNames.Contains(AdvanceOptionChainName))
                {
                    marketWatchNames.Add(AdvanceOptionChainName);
                }
                else if (!isAdded)
                    marketWatchNames.Remove(AdvanceOptionChainName);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, exc.ToString());
            }
        }
    }
}
