using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Research.Controls;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The research watch's helper that MainWindow's order shortcut (MainWindow.OpenOrderWindowFromShortCutNew)
    /// calls, with the member it uses.
    /// </summary>
    public static class HelperForStockNews
    {
        /// <summary>
        /// Orders the research watch's focused call (a SimpleResearchCall, as the watch reads its rows) through the
        /// program's order path (OrderTypeRights.PlaceOrder), as the stock ideas screen orders its selected idea
        /// (UCStockIdeas.Placeorder). No focused call places nothing.
        /// </summary>
        public static void GetActiveResearchItem(UCResearchWat researchWatch, BuySellType buySellType, Constants.IgOrderType ignOrdType, AdvOrderType advOrdType, ProductType pType, bool isIgnite, bool isSAM)
        {
            SimpleResearchCall researchCall = researchWatch.ti.GetRow(researchWatch.gridView.FocusedRowHandle) as SimpleResearchCall;
            if (researchCall == null)
            {
                return;
            }
            PriceDetails priceDetails = new PriceDetails();
            priceDetails.BuySell = buySellType;
            priceDetails.Exchange = researchCall.Exchange;
            priceDetails.ScripCode = researchCall.ScripCode;
            OrderTypeRights.PlaceOrder(priceDetails, buySellType, ignOrdType, isSAM);
        }
    }
}
