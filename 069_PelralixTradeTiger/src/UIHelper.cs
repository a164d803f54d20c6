using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The order windows' helper that MainWindow's order-window openers (MainWindow.50.Moved.cs) call, with the members
    /// they use, written from their calls.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Whether the order the shortcut asks for may be placed (OpenOrderWindowFromShortCutNew): a SAM order only where
        /// the product has SAM (Segregation.IsSAMEnabled). Item2 is the reason to show; empty shows none.
        /// </summary>
        public static Tuple<bool, string> CheckForIgniteOrderAvailablityWithAacced(Constants.IgOrderType ignOrdType, bool isSAM)
        {
            if (isSAM && !Segregation.IsSAMEnabled)
            {
                return new Tuple<bool, string>(false, string.Empty);
            }
            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// The price entry the order shortcut starts from when the focused window offers no scrip
        /// (MainWindow.AddInBasketExchWindow): the given exchange only.
        /// </summary>
        public static PriceDetails GetPriceEntered(Exchange exchange)
        {
            return new PriceDetails { Exchange = exchange.ToString() };
        }

        /// <summary>
        /// The cash equity order entry from the given price details (MainWindow.AddInBasketExchWindow), through the
        /// program's order path (OrderTypeRights.PlaceOrder, which checks the session and the order rights).
        /// </summary>
        public static void AddInBasketForCashEQ(PriceDetails priceDetails, BuySellType buySellType, Constants.IgOrderType ignOrdType, bool isSAM)
        {
            OrderTypeRights.PlaceOrder(priceDetails, buySellType, ignOrdType, isSAM);
        }
    }
}
