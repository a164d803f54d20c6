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

        /// <summary>The id of the strategy the monitor last loaded; the setting screen reads it (Interlocked) for a new strategy's id.</summary>
        public static long StgyID;

        private static readonly AmiStgyProcess instance = new AmiStgyProcess();

        public static AmiStgyProcess GetInstance()
        {
            return instance;
        }

        /// <summary>A strategy edited on the setting screen takes the place of the one the process holds under its id.</summary>
        public void ModifyStrategy(CAmiStrategyMaster stgy)
        {
            CAmiStgyHolder.Reference.kStgyidvStrategyMaster[stgy.StgyMasterId] = stgy;
        }

        /// <summary>The user's save of a strategy goes to the strategy master log.</summary>
        public void SetUserActionHistory(CAmiStrategyMaster stgy)
        {
            StrategyMasterLogger.StrategyMasterLogInfo("User saved AmiBroker strategy " + stgy.StgyMasterId + " : " + stgy.StgyName);
        }
    }
}
