using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the client's news and events openers (TradeTigerClient.Screens2) attach to the pages and read, written from
    /// those openers and their handlers.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        private readonly NewsDetailViewer newsDetailViewer = new NewsDetailViewer();

        /// <summary>The viewer of a news item's detail, shared by the IPO and news pages.</summary>
        internal NewsDetailViewer NewsDetailViewer
        {
            get { return newsDetailViewer; }
        }

        /// <summary>The focused market watch (Constants.LastFocusedMarketWatch), null when none is open.</summary>
        internal MarketWatchControl DefaultGridInstance
        {
            get
            {
                MarketWatchControl marketWatch;
                FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch);
                return marketWatch;
            }
        }

        /// <summary>
        /// A news page's request (the macro events, corporate actions and news pages raise OnRequest with the request's
        /// code and text): the request text goes to the feed server.
        /// </summary>
        private void NewMacro_OnRequest(Constants.RequestTranCode tranCode, string strRequest)
        {
            FeedServer.PrimClient.SendRequest(strRequest);
        }

        /// <summary>A news page's scrips to add: they go to the focused market watch for the news and events module.</summary>
        private void MarketWatch_OnAddScripHandler(string sender, List<MarketWatchItem> e)
        {
            FeedServerExchanges.AddScrip(e, true, Constants.TTModules.NewsAndEvents);
        }

        /// <summary>
        /// A news page telling the smart search which of its lists changed (the page's name): the smart search reads the
        /// pages when it searches, so the client keeps nothing for it.
        /// </summary>
        private void AddinSmartSearchScrip(string module)
        {
        }
    }
}
