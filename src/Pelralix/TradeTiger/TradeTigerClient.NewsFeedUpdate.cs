using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the client's news and events openers attach to the pages and read, with their handlers (NewMacro_OnRequest
    /// and the others).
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

        /// <summary>
        /// A news page's reply on the feed link (FeedDataProcessor.IntegrateData; field 7 the code the page sent its
        /// request with): the news page's headlines (SubscribeData), the IPO page's lists (Subscribe) and the macro events
        /// (EventsNews) go to the open page, which reads the fields (UpdateData) on its own thread, where its lists are
        /// bound. False for any other message.
        /// </summary>
        internal bool IntegrateNewsData(string[] fields)
        {
            int code;
            if (fields.Length < 8 || !int.TryParse(fields[7], out code))
            {
                return false;
            }
            switch ((Constants.RequestTranCode)code)
            {
                case Constants.RequestTranCode.SubscribeData:
                    if (NEevents != null) NEevents.Dispatcher.BeginInvoke(new Action(() => NEevents.UpdateData(fields)));
                    return true;
                case Constants.RequestTranCode.Subscribe:
                    if (NewIpo != null) NewIpo.Dispatcher.BeginInvoke(new Action(() => NewIpo.UpdateData(fields)));
                    return true;
                case Constants.RequestTranCode.EventsNews:
                    if (NewMacro != null) NewMacro.Dispatcher.BeginInvoke(new Action(() => NewMacro.UpdateData(fields)));
                    return true;
            }
            return false;
        }

        /// <summary>A feed tick (FeedServerExchanges' tick queue) for the open news and IPO pages, which update their rows of the scrip.</summary>
        internal void UpdateNewsFeed(Tick tick)
        {
            if (NEevents != null) NEevents.UpdateFeed(tick);
            if (NewIpo != null) NewIpo.UpdateFeed(tick);
        }
    }
}