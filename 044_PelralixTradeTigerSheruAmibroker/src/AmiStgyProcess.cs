using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// The AmiBroker strategy process: what it asks of the feed.
    /// </summary>
    public partial class AmiStgyProcess
    {
        /// <summary>The process asks for (or drops) the ticks of the strategies' scrips.</summary>
        public delegate void OnTickRequest(List<MarketWatchItem> e, bool isSubscrib);

        /// <summary>The process asks for (or drops) the market depth of a strategy's scrip.</summary>
        public delegate void OnMktDepRequest(MarketDepthRequest mdr, bool subscribe);
    }
}
