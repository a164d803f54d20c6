using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The main window the client runs in (MainWindow.Reference); InvokeStgyMarketDepth opens the strategy
        /// depth windows through it and keeps them in its dock layout.
        /// </summary>
        internal static MainWindow LoadCompleteTradeTiger()
        {
            return MainWindow.Reference;
        }

        /// <summary>
        /// The tick the feed exchange holds for a scrip of the market watch (null when it has none yet);
        /// InvokeStgyMarketDepth reads each leg's quote with it.
        /// </summary>
        internal static Tick RefreshDepth(MarketWatchVO marketWatchItem)
        {
            return marketWatchItem == null ? null : marketWatchItem.Tick;
        }

        /// <summary>
        /// An empty tick of the exchange's own kind, shown in a depth window while the feed holds no quote
        /// for the scrip (an exchange code without a built tick kind of its own gets an NSE cash tick).
        /// </summary>
        internal static Tick GetDefaultTickObject(Constants.ExCode exCode)
        {
            switch (exCode)
            {
                case Constants.ExCode.BseCash: return new BCTick();
                case Constants.ExCode.NseFNO: return new NFTick();
                case Constants.ExCode.BseFNO: return new BFTick();
                case Constants.ExCode.MCX: return new MXTick();
                default: return new NCTick();
            }
        }

        /// <summary>A new, empty depth record for a depth window.</summary>
        internal static DepthVO CreateDepthVO()
        {
            return new DepthVO();
        }

        /// <summary>The order book levels of a depth record for the exchange: empty until the feed fills them.</summary>
        internal static Depth GetDepthFromEx(Constants.ExCode exCode)
        {
            return new Depth();
        }

        /// <summary>Writes the depth that is about to be shown for the exchange to the log.</summary>
        internal static void LogOrders(DepthVO depthVO, string exchange)
        {
            Logger.Logger.GetInstance.Log("Strategy market depth " + exchange + " " + (depthVO == null ? string.Empty : depthVO.Token));
        }

        /// <summary>The bid and ask levels (prices and quantities) of a depth record.</summary>
        internal static Depth GetBidAsk(DepthVO depthVO)
        {
            return depthVO == null ? null : depthVO.depth;
        }
    }
}
