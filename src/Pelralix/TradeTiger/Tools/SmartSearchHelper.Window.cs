namespace Pelralix.TradeTiger.Tools
{
    using Pelralix.TradeTiger.Global;
    using System.Collections.Generic;

    public static partial class SmartSearchHelper
    {
        /// <summary>
        /// The market watch items the search window shows for its action (the selection of its first tab),
        /// which the market watch and market depth handlers pass on.
        /// </summary>
        public static List<MarketWatchItem> GetScreenSmartList(SmartSearchWindow window)
        {
            return window.GetMarketItemsForAction();
        }
    }
}
