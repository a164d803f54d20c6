using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.MarketDepth
{
    public partial class MarketDepthControl
    {
        /// <summary>
        /// Hands the window's depth requests (OnMarketDepthReq, raised by Subscribe) to handler.
        /// </summary>
        public void registerMarketDepthReqHandler(OnMarketDepthReqHandler handler)
        {
            OnMarketDepthReq += handler;
        }

        /// <summary>
        /// Shows the bid and ask levels of depth in the window: the depth it shows, with these levels.
        /// </summary>
        public void UpdateBidAskQty(Depth depth)
        {
            if (depth != null && BuySellDepthData != null)
            {
                BuySellDepthData.depth = depth;
                SetData(BuySellDepthData);
            }
        }
    }
}
