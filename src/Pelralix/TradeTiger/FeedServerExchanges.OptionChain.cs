using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Subscribes (or unsubscribes) one scrip's feed for the module (the market depth's and the smart option's scrip):
        /// its exchange, or the exchange code that the market depth's item carries, in the feed's code, and its token, or
        /// its scrip code where it has no token; true once asked.
        /// </summary>
        public bool AddScrip(MarketWatchItem item, bool isSubscribe, Constants.TTModules module)
        {
            SubscribeUnsubscribeScrip(new List<MarketWatchItem> { new MarketWatchItem { Exchange = MainWindow.GetMarketWatchExchangeCode(item.Exchange ?? item.ExchangeCode), ScripCode = item.Token ?? item.ScripCode } }, isSubscribe, module);
            return true;
        }

        /// <summary>Adds the option chain's scrips to the focused market watch.</summary>
        public void AddScrip(List<MarketWatchItem> items, bool isSubscribe)
        {
            AddScrip(items, isSubscribe, Constants.TTModules.OPTION_CHAIN);
        }

        /// <summary>Adds the option chain's filtered scrips to the focused market watch (the combo's default or a load, the same add).</summary>
        public void AddScrip(List<MarketWatchItem> items, bool isSubscribe, bool loadByDefaultComboSelection, bool invokeFromLoadOptionChain)
        {
            AddScrip(items, isSubscribe, Constants.TTModules.OPTION_CHAIN);
        }

        /// <summary>Removes the option chain's filtered scrips from the focused market watch, each as a scrip removed by hand.</summary>
        public void RemoveScripsFromModule(List<MarketWatchItem> items, bool isUnsubscribe, bool loadByDefaultComboSelection, bool invokeFromLoadOptionChain)
        {
            MarketWatchControl marketWatch = DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
            foreach (MarketWatchItem item in items)
                marketWatch.RaiseOnSingleScripRemoved(item.Exchange, item.Token);
        }
    }
}
