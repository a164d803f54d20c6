using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The steps of the research call screen's handlers (InitResearchCallWindow).
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The research call screen's generated call (OnResearchCall: its legs as research messages,
        /// AdvancedResearchCall.GetResearchRecords) is published: sent to the research server on the trading link
        /// (ResearchCall, ResearchMaster.GetResearchRequest). The server answers with the call as it keeps it, in the
        /// research list that the general trade link reads (GETExchange), which puts it into the research master's
        /// holders.
        /// </summary>
        private void UpdateResearchResponse(object sender, List<string> researchRecords)
        {
            TradingServer.SendToPrimary(ResearchMaster.GetResearchRequest(Constants.TradeRequestTranCode.ResearchCall, Constants.SessionID.ToString(), researchRecords));
        }

        /// <summary>
        /// The market price the research call screen asks for (RequestResearchMarketPrice): the scrip is subscribed for
        /// the research call module, so that the feed keeps its price, and the tick the feed holds for it on its
        /// exchange (a code of the feed: NC, BC ...) is given; an empty tick of the scrip while none is held. The
        /// feed's subscription carries no transaction code, so tranCode is not sent.
        /// </summary>
        internal Tick GetResearchMarketPrice(string exchange, string scripCode, Constants.RequestTranCode tranCode)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { new MarketWatchItem { Exchange = exchange, ScripCode = scripCode, Token = scripCode } }, true, Constants.TTModules.ResearchCall);
            FeedExchange feed = FeedServerExchanges.GetExchangeOfCode(exchange);
            MarketWatchVO held;
            if (feed != null && scripCode != null && feed.AddedMarketWatch.TryGetValue(scripCode, out held) && held.Tick != null)
            {
                return held.Tick;
            }
            Tick tick = GetDefaultTickObject(Constants.ExCode.NseCash);
            tick.ScripCode = scripCode;
            tick.ExchangeName = exchange;
            return tick;
        }

        /// <summary>
        /// The research call screen asks for a scrip (its OnAddScrip, hooked to OpenTodaysCallWindow, which names the
        /// screen by its key TODAYS_CALL, the key the client sizes the screen's window under): the add
        /// scrip pane opens with that key as its OpenFrom, so its picks go back to the screen (AddScripControl_OnAddScrip).
        /// </summary>
        private void ShowToolWindow(string toolWindowKey)
        {
            ShowAddScripWindow(toolWindowKey);
        }
    }
}
