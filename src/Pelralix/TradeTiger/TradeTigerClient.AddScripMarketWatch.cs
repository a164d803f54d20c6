namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.Global;
    using System.Collections.Generic;

    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The add scrip pane's picks (its OnAddScrip, hooked where CreateAddScripToolWindow makes the pane): the market
        /// watch's branch of the full handler (an uncompiled copy, with the branches of the other screens), which hands the
        /// whole selection to the client's feed exchanges' add of a scrip list. That copy tells its branches apart by
        /// comparing the sender with string-table keys, which cannot match here: the program carries no string table, so
        /// StringTable.Get fails. The sender is the pane's OpenFrom, which AddScrip_Click sets to the kind of the focused
        /// market watch (DisplayMarketWatch), and that kind picks this branch. The research call screen's request for a
        /// scrip (ShowToolWindow) names the screen by its key TODAYS_CALL: its first pick goes to the screen (AddScrip),
        /// with the feed's code of the pick's exchange; a portfolio greeks watch's pane (its module's name) picks the
        /// watch's; the price alert's pane (its module's name) the alert's scrip.
        /// </summary>
        public void AddScripControl_OnAddScrip(string sender, List<MarketWatchItem> e)
        {
            if (sender != null)
            {
                // Both keys take the same path and pass the entire selection on, so several picks
                // are accepted here with no count check.
                if (MainWindow.IsMarketWatchKind(sender))
                {
                    global::A.VSW.A(global::A.JIU.B(this), e, true, Constants.TTModules.MarketDepth);
                }
                else if (sender == "TODAYS_CALL" && ResearchCallControlWindow != null && e.Count > 0)
                {
                    ResearchCallControlWindow.AddScrip(MainWindow.GetMarketWatchExchangeCode(string.IsNullOrEmpty(e[0].Exchange) ? e[0].Segment : e[0].Exchange), e[0].Token, e[0].Symbol);
                }
                // The picks of a portfolio greeks watch's add (MainWindow.loadscripfun) go to the watch that asked
                // (GreekPAGE: the last focused one, the grid it names).
                else if (sender == Constants.TTModules.PortFolioGreeksWatch.ToString() && FeedServerExchanges.DicPortFGreeksWatchCollection.ContainsKey(Constants.LastFocusedPortfGreeksWatch))
                {
                    FeedServerExchanges.DicPortFGreeksWatchCollection[Constants.LastFocusedPortfGreeksWatch].LoadInstrumentsToMarketWatch(e);
                }
                // The price alert's pick (PriceAlarm_OnOpenAddScrip: the module's name) is the scrip of its next alert, with the
                // feed's code of its exchange, as the watch's Add Alert hands its row (mnuItemAddAlert_Click).
                else if (sender == Constants.TTModules.PriceAlert.ToString() && PriceAlertWindow != null && e.Count > 0)
                {
                    PriceAlertWindow.SetScrip(MainWindow.GetMarketWatchExchangeCode(string.IsNullOrEmpty(e[0].Exchange) ? e[0].Segment : e[0].Exchange), e[0].Token, e[0].Symbol);
                }
            }
        }
    }
}
