using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.PriceAlert
{
    /// <summary>
    /// What the price alert screen tells the client (the client attaches its handlers in InitPriceAlarm), and the
    /// refresh the client asks of it when the window is shown again.
    /// </summary>
    public partial class PriceAlertControl
    {
        /// <summary>The screen is closing.</summary>
        public event Action OnClosingEvent;

        /// <summary>The screen asks for the add scrip window, to pick the scrip of an alert.</summary>
        public event Action OnOpenAddScrip;

        /// <summary>An alert was added on the scrip.</summary>
        public event Action<MarketWatchItem> OnAddClick;

        /// <summary>An alert on the scrip was deleted.</summary>
        public event Action<MarketWatchItem> OnDeleteClick;

        /// <summary>The message of an alert is to be sent.</summary>
        public event Action<string> OnAlertMsgSend;

        /// <summary>An alert was hit: the message, the exchange and the scrip code of its pop-up (PriceAlertPopUp).</summary>
        public event Action<string, string, string> OnPriceAlertPopUP;

        /// <summary>The scrips of the alerts are to be subscribed (true) or unsubscribed (false) together.</summary>
        public event Action<List<MarketWatchItem>, bool> OnPriceAlertMultipleScripSubScription;

        /// <summary>
        /// Refreshes the view for the action named ("Refresh" when the window is shown again): the scrip and price set on
        /// it (SetScrip, SetPrice) and the alerts still waiting.
        /// </summary>
        public void RefreshView(string action, object data)
        {
            txtScrip.Text = string.IsNullOrEmpty(ScripName) ? Token : ScripName;
            txtPrice.Text = Price;
            lstAlerts.Items.Refresh();
        }
    }
}
