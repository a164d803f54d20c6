using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// What the alert list's maker (TradeTigerClient.InitializeAlertList) and the feed's ticks (MainWindow.CheckForAlerts)
    /// call on the list: the load of the stored alerts and the firing of the open ones.
    /// </summary>
    public partial class OpenAlertList
    {
        /// <summary>The stored alerts in the lists: the open ones (ProcessData) and the archive (DeserializeArchiveData).</summary>
        public void LoadAlerts()
        {
            ProcessData();
            DeserializeArchiveData();
        }

        /// <summary>
        /// A tick fires the open alerts of its scrip whose condition its price meets (AlertList.IsHitBy): each takes the
        /// tick's price and the exchange time as its trigger price and time, which the list shows, and its trade window
        /// opens (MainWindow.InitializeAlertWindow, with the alert's id, chart key, tool data, conditions and trigger
        /// time). Ticks come on the feed's thread; the list is the window's.
        /// </summary>
        public void CheckAlerts(Tick tick)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                bool fired = false;
                foreach (Global.AlertList alert in colAlertList.Where(a => a.IsOfScrip(tick.ExchangeName, tick.ScripCode) && a.IsHitBy(tick.LTP)).ToList())
                {
                    alert.Fire(tick.LTP, Constants.ExchangeTime);
                    MainWindow.Reference.InitializeAlertWindow(new[] { alert.AlertID, alert.Token, alert.Tooldata, alert.PriceCondition, alert.ToolCondition, Convert.ToString(alert.TriggerTime) });
                    fired = true;
                }
                if (fired)
                    gcTradeAlert.RefreshData();
            }));
        }
    }
}
