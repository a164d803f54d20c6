/*
 * Declares delegate signatures nested in the partial TTServer class, so callers can plug in
 * handlers for market depth, data-request messages and feed requests.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;


namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// This handler returns a single MarketDepthVO for each request, while the feed delegate
        /// below returns a list of ticks.
        /// </summary>
        public delegate Pelralix.TradeTiger.DataModel.MarketDepthVO
           OnMarketDepthHandler(MarketDepthRequest mdr, bool subscribe);
        public delegate void OnDataRequestHandler(object sender,
           Pelralix.TradeTiger.Global.Constants.Server server,
           string message);
        public delegate System.Collections.Generic.List<Pelralix.TradeTiger.DataModel.Tick> SendFeedRequest(System.Collections.Generic.List<Pelralix.TradeTiger.Global.MarketWatchItem> lstMktItm, bool isSuscribe, Pelralix.TradeTiger.Global.Constants.TTModules Module);
    }
}
