using Pelralix.TradeTiger.Global;
using System.Linq;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCCurrFundamentalWat
    {
        /// <summary>
        /// The terminal type this terminal stamps on the calls it makes (TTC): the context menus offer Update Call and
        /// Close Call only for a call whose TTCTerminalType is the same. No message carries a call's
        /// terminal type, so no call matches and both stay hidden.
        /// </summary>
        private const string TTC_TERMINAL_TYPE = "TTC";

        /// <summary>
        /// Act On Call for a simple call: opens the order entry on the call through ResearchOrder.PlaceCallOrder, on the
        /// side the call recommends (its OrderTradeType, read as UCTodaysCalls' Act On Call reads it), as a normal order.
        /// </summary>
        private void ShowOrderWindow(SimpleResearchCall call)
        {
            ResearchOrder.ResearchOrderRef.PlaceCallOrder(call, ResearchUtility.RecommendationTypes.GetOrderTypeForRecomNew(call.OrderTradeType), Constants.IgOrderType.Normal, false);
        }

        /// <summary>
        /// Act On Call for one leg selected in a detail grid: the order entry opens on that leg (it carries its own
        /// scrip, exchange, side and price), as for a simple call; the product type names the grid the leg came from.
        /// </summary>
        private void ShowOrderWindow(ResearchCallBaseData leg, string productType)
        {
            ResearchOrder.ResearchOrderRef.PlaceCallOrder(leg, ResearchUtility.RecommendationTypes.GetOrderTypeForRecomNew(leg.OrderTradeType), Constants.IgOrderType.Normal, false);
        }

        /// <summary>
        /// Act On Call for a multi-leg call selected in the master grid: the order entry opens on each of its legs in
        /// turn, as ResearchOrder places an advanced call leg by leg.
        /// </summary>
        private void ShowOrderWindow(AdvancedResearchCall call)
        {
            foreach (ResearchCallBaseData leg in call.objResDeliverySeries)
            {
                ShowOrderWindow(leg, currentProductType);
            }
        }

        /// <summary>
        /// The snap quote of a simple call's scrip: its market depth, raised through OnMarketDepth as a click on a detail
        /// row raises it (the snap quote of the main window is its market depth window as well).
        /// </summary>
        private void PublishSnapQuote(SimpleResearchCall call)
        {
            OpenMarketDepth(call.Exchange, call.ScripCode);
        }

        /// <summary>The snap quote of a multi-leg call: the market depth of its first leg's scrip.</summary>
        private void PublishSnapQuote(AdvancedResearchCall call)
        {
            ResearchCallBaseData leg = call.objResDeliverySeries.FirstOrDefault();
            if (leg != null)
            {
                OpenMarketDepth(leg.Exchange, leg.ScripCode);
            }
        }
    }
}
