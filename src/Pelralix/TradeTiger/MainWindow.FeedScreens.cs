using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.PriceAlert;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// A news marker (NEC) that the NSE cash feed sends for a scrip goes onto the tick that the exchange's market
        /// watch holds for that scrip.
        /// </summary>
        internal void NCExchange_OnHeckylUpdateInMw(Tick tick)
        {
            MarketWatchVO marketWatch;
            if (tick != null && TradeTigerClient.Reference.FeedServerExchanges.NCExchange.GetSymbol(tick.ScripCode, out marketWatch)
                && marketWatch != null && marketWatch.Tick != null)
            {
                marketWatch.Tick.NEC = tick.NEC;
            }
        }

        /// <summary>
        /// A tick fires the price alerts of its scrip that its price reached (PriceAlertControl.CheckAlerts) and the user
        /// alert list's alerts of its scrip whose condition it meets (OpenAlertList.CheckAlerts).
        /// </summary>
        internal void CheckForAlerts(Tick tick)
        {
            PriceAlertControl alert = TradeTigerClient.Reference.PriceAlertWindow;
            if (alert != null && tick != null)
            {
                alert.CheckAlerts(tick);
            }
            if (TradeTigerClient.Reference.AlertList != null && tick != null)
            {
                TradeTigerClient.Reference.AlertList.CheckAlerts(tick);
            }
        }
    }
}
