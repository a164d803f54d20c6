using System;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Run-time links between the client and its news pages (TradeTigerClient.OpenNewsEvents and its handlers): the tab
    /// switcher of the news pane and the hand-over of a sorted page's scrips to a market watch.
    /// </summary>
    internal static class ClientRuntimeVars
    {
        /// <summary>The news pane's tab switcher.</summary>
        internal static readonly SwitchingTabs switchingTabs = new SwitchingTabs();

        /// <summary>
        /// Hands a sorted news page's scrip request to the market watch (null: none open), as the watch's own scrips after
        /// a sort (MarketWatchControl.RaiseOnSingleScripAddedAfterMWSorting).
        /// </summary>
        internal static void ScripAddToWatchList(MarketWatchControl grid, string query)
        {
            if (grid != null)
            {
                grid.RaiseOnSingleScripAddedAfterMWSorting(query);
            }
        }

        /// <summary>The news pane's tab switcher: a scrip selected in a news page, and a change of the news pane's tab.</summary>
        internal sealed class SwitchingTabs
        {
            internal event EventHandler NewsEventsScripSelected;
            internal event EventHandler NewsEventsTabChange;
        }
    }
}
