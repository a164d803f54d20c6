namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        public delegate void OrderPlacementRequiredHandler(PriceDetails priceDetails, BuySellType buySell, Constants.IgOrderType orderType, bool isSam);

        /// <summary>
        /// Raised when a scanner row asks for an order; the client opens the order window on it.
        /// </summary>
        public static event OrderPlacementRequiredHandler OrderPlacementRequired;

        /// <summary>
        /// Hands an order request of a scanner (the price details of its row, side, order type and
        /// SAM flag) to the client.
        /// </summary>
        public static void OnOrderPlacementRequired(PriceDetails priceDetails, BuySellType buySell, Constants.IgOrderType orderType, bool isSam)
        {
            OrderPlacementRequired?.Invoke(priceDetails, buySell, orderType, isSam);
        }
    }
}
