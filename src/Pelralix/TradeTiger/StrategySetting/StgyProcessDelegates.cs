using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>A strategy's figures changed (the monitor redraws its row).</summary>
        public delegate void onStgyUpdateHandler(CStrategyMaster stgydetails);

        /// <summary>The process asks for (or drops) the ticks of the strategies' scrips.</summary>
        public delegate void OnTickRequest(List<MarketWatchItem> e, bool isSubscrib);

        /// <summary>The process asks for (or drops) the market depth of a strategy's scrip.</summary>
        public delegate void OnMktDepRequest(MarketDepthRequest mdr, bool subscribe);
    }
}
