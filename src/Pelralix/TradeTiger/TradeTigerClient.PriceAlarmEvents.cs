using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>The price alert screen is closing: its tool window closes.</summary>
        private void PriceAlarm_OnClosingEvent()
        {
            GlobalMethods.ManageWindowState(MainWindow.Reference, Constants.STR_Exe_PriceAlert, false);
        }

        /// <summary>
        /// The price alert screen asks for a scrip: the add scrip pane opens with the price alert's module as its OpenFrom,
        /// so its pick comes back to the screen (AddScripControl_OnAddScrip).
        /// </summary>
        private void PriceAlarm_OnOpenAddScrip()
        {
            ShowAddScripWindow(Constants.TTModules.PriceAlert.ToString());
        }

        /// <summary>An alert was added: the scrip's feed is subscribed for the price alert.</summary>
        private void PriceAlarm_OnAddClick(MarketWatchItem item)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { item }, true, Constants.TTModules.PriceAlert);
        }

        /// <summary>An alert was deleted: the scrip's feed is unsubscribed for the price alert.</summary>
        private void PriceAlarm_OnDeleteClick(MarketWatchItem item)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { item }, false, Constants.TTModules.PriceAlert);
        }

        /// <summary>The scrips of the alerts are subscribed (or unsubscribed) together for the price alert.</summary>
        private void PriceAlerWindow_OnPriceAlertMultipleScripSubScription(List<MarketWatchItem> items, bool isSubscribe)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(items, isSubscribe, Constants.TTModules.PriceAlert);
        }

        /// <summary>
        /// The message of an alert, to be sent: the program has no request that sends it, so nothing is
        /// sent.
        /// </summary>
        private void ResearchwindowAlert_OnAlertMsgSend(string message)
        {
        }

        /// <summary>
        /// The common entry that sets a price alert on a scrip for a module (the alert pop-up's "set new"): the price
        /// alert window opens on the scrip (mnuPriceAlert_Click).
        /// </summary>
        internal void Alert(string exchange, string scripCode, Constants.TTModules module)
        {
            mnuPriceAlert_Click(new MarketWatchItem { Exchange = exchange, Token = scripCode });
        }
    }
}
