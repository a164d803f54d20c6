using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The feed requests of the MF watch's scheme handlers (MainWindow.tradeTigerMFMarketWatch_OnMultipleScripAdded, tradeTigerMFMarketWatch_OnMultipleScripRemoved),
    /// handed on to the feed's own subscription request (FeedServerExchanges.SubscribeUnsubscribeScrip).
    /// </summary>
    internal sealed class TTApplicationService
    {
        /// <summary>The one service of the program.</summary>
        internal static readonly TTApplicationService Reference = new TTApplicationService();

        /// <summary>Subscribes the feed of the schemes added to an MF watch.</summary>
        internal void SubscribeMFScrips(List<MarketWatchItem> items)
        {
            TradeTigerClient.Reference.FeedServerExchanges.SubscribeUnsubscribeScrip(items, true, Constants.TTModules.MFMarketWatch);
        }

        /// <summary>
        /// Subscribes (isSubscribe true) or unsubscribes the feed of the schemes under the given keys (their scrip codes,
        /// in the MF schemes' exchange Constants.SCRIPS) for the module.
        /// </summary>
        internal void RemoveMBOScripsFromMW(List<string> tokenKeys, bool isSubscribe, Constants.TTModules module)
        {
            TradeTigerClient.Reference.FeedServerExchanges.SubscribeUnsubscribeScrip(tokenKeys.Select(k => new MarketWatchItem { Exchange = Constants.SCRIPS, ScripCode = k }).ToList(), isSubscribe, module);
        }
    }
}
