using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The top bar's scrip members that MainWindow.SetAsTopBar calls: the scrip chosen with "Set as Top Bar" (market
    /// watch, scanner) is put in the top bar's list (TopBarData.lstMarketIndex, the list TopBarControlNew shows) and
    /// subscribed to the feed under the TopBar module.
    /// </summary>
    public static partial class Globals
    {
        /// <summary>
        /// The running client whose top bar the members below change.
        /// </summary>
        public static TradeTigerClient LoadedApplicationInstance
        {
            get { return TradeTigerClient.Reference; }
        }

        /// <summary>
        /// The scrips set as top bar scrips, in the order they were set (UpdateTopBarScrips adds, ClearQueue empties).
        /// </summary>
        public static readonly List<MarketWatchItem> TopBarScrips = new List<MarketWatchItem>();

        /// <summary>
        /// The top bar's scrips as last written, each between pipes ("|ABC|").
        /// </summary>
        public static string TopBarScripText { get; private set; }

        /// <summary>
        /// Drops the scrips set earlier: they are unsubscribed from the feed (TopBar module) and their rows leave the
        /// top bar's list; the indices of the bar stay.
        /// </summary>
        public static void ClearQueue(TradeTigerClient application)
        {
            if (TopBarScrips.Count == 0)
                return;
            if (application != null && application.FeedServerExchanges != null)
                application.FeedServerExchanges.SubscribeUnsubscribeScrip(TopBarScrips.ToList(), false, Constants.TTModules.TopBar);
            foreach (MarketWatchItem item in TopBarScrips)
            {
                IIndices row = TopBarData.lstMarketIndex.FirstOrDefault(x => !x.IsIndexScrip && x.ScripCode == item.ScripCode && x.ExchShortName == item.Exchange);
                if (row != null)
                    TopBarData.lstMarketIndex.Remove(row);
            }
            TopBarScrips.Clear();
        }

        /// <summary>
        /// The top bar has no timer of its own: its rows follow the feed's ticks. Nothing is stopped.
        /// </summary>
        public static void StopTimer(TradeTigerClient application)
        {
        }

        /// <summary>
        /// The top bar has no timer of its own: its rows follow the feed's ticks. Nothing is started.
        /// </summary>
        public static void StartTimer(TradeTigerClient application)
        {
        }

        /// <summary>
        /// Sets the given scrips as top bar scrips: each gets a row in the top bar's list and is subscribed to the
        /// feed under the TopBar module.
        /// </summary>
        public static void UpdateTopBarScrips(TradeTigerClient application, List<MarketWatchItem> items)
        {
            foreach (MarketWatchItem item in items)
            {
                TopBarScrips.Add(item);
                TopBarData.lstMarketIndex.Add(new ScripIndex { ExchShortName = item.Exchange, ScripCode = item.ScripCode, IndexName = item.ScripName, IsIndexScrip = false });
            }
            if (application != null && application.FeedServerExchanges != null)
                application.FeedServerExchanges.SubscribeUnsubscribeScrip(items, true, Constants.TTModules.TopBar);
        }

        /// <summary>
        /// Keeps the top bar's scrips as text, each between pipes ("|ABC|").
        /// </summary>
        public static void WriteTopBarScrips(TradeTigerClient application, string scrips)
        {
            TopBarScripText = scrips;
        }
    }
}
