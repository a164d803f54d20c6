using System.Collections.Generic;
using System.Text;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that TradeTigerClient.InvokeMarketDepth reads while it opens or reuses a market depth window.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Exchange+scrip of each scrip shown in a module window, with that module; InvokeMarketDepth skips a scrip
        /// already registered as a MarketDepth window.
        /// </summary>
        Dictionary<string, Constants.TTModules> HashScripWindowsInstanceCollection = new Dictionary<string, Constants.TTModules>();

        /// <summary>
        /// Sets the module buttons of the depth window reused for a scrip (exchange+scrip): the depth window
        /// (MarketDepthControl) has no module buttons, so nothing is set.
        /// </summary>
        void TTModulesButtons(Constants.TTModules ttModule, string scripDetails)
        {
        }

        /// <summary>
        /// Asks the feed server for the market depth of the request's scrip (isSubscribe false: stops it), in the
        /// layout of the depth window's own request (MarketDepthControl.Subscribe), the exchange in the feed's code as
        /// the feed link's requests name it. The depth arrives with the feed, which fills the depth window, so no
        /// snapshot is at hand here: null.
        /// </summary>
        MarketDepthVO GetMarketDepthSnapshot(MarketDepthRequest request, bool isSubscribe, Constants.TTModules ttModule)
        {
            string tranID = isSubscribe ? Constants.RequestTranCode.OATIGetMarketDepth.ToString() : Constants.RequestTranCode.OATIUnsubscribeMarketDepth.ToString();
            string exchange = MainWindow.GetMarketWatchExchangeCode(request.Exchange);
            StringBuilder subRequest = new StringBuilder();
            subRequest.Append(Constants.REQUEST_START).Append(Constants.FIELD_SEPARATOR).Append(Constants.SessionID).Append(Constants.FIELD_SEPARATOR);
            subRequest.Append(tranID).Append(Constants.FIELD_SEPARATOR);
            subRequest.Append(tranID + exchange).Append(Constants.FIELD_SEPARATOR);
            subRequest.Append(Constants.REQUEST_TYPE).Append(Constants.FIELD_SEPARATOR);
            subRequest.Append(exchange).Append(Constants.SCRIP_SEPARATOR).Append(request.ScripCode).Append(Constants.FIELD_SEPARATOR);
            subRequest.Append(Constants.REQUEST_END);
            MainWindow.Reference.ConnectClient(Constants.FeedRequest.REQUEST_SNAPSHOT, subRequest.ToString());
            return null;
        }

        /// <summary>
        /// A blank tick of the exchange for a depth window, its exchange set (the feed fills it): the cash tick (NCTick)
        /// for the cash exchanges, the derivative tick (BFTick) for the others.
        /// </summary>
        Tick GetTick(Constants.ExCode exCode)
        {
            Tick tick = exCode == Constants.ExCode.NSE || exCode == Constants.ExCode.BSEEQ || exCode == Constants.ExCode.MCXEQ ? (Tick)new NCTick() : new BFTick();
            tick.Exchange = exCode;
            return tick;
        }

        /// <summary>
        /// An empty order book for a depth window of the exchange (every exchange shows Depth.Levels levels).
        /// </summary>
        Depth ConvertExCodetoMarketDepth(Constants.ExCode exCode)
        {
            return new Depth();
        }

        /// <summary>
        /// Keeps the recently opened depth record ("exchange+scrip,windowKey") as the depth tool window's
        /// persistence key, as the other depth window openers do.
        /// </summary>
        void UpdateRecentlyOpenedMarketDepth(ToolWindow toolWindow, string recentlyOpened)
        {
            toolWindow.PersistenceKey = recentlyOpened;
        }

        /// <summary>
        /// The scrip master entry of the exchange and numeric scrip code, or null where none is loaded.
        /// </summary>
        ScripMaster GetScripMaster(string exCode, int scripCode)
        {
            return Utility.GetScripMasterBySecurity(exCode, scripCode.ToString());
        }
    }
}
