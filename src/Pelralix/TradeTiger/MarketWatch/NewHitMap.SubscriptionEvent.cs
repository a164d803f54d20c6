using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class NewHitMap
    {
        /// <summary>
        /// Subscription of the map's scrips under its tool window key (key, scrips). The map
        /// subscribes its rows through OnScripSubscription, so nothing raises this one.
        /// </summary>
        public event Action<string, List<MarketWatchItem>> MarketWatchHitMapHandler;
    }
}
