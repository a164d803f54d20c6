/*
 * Identifies order form elements with explicit values, from None at 0 to ScripCode at 20,
 * including Clear and AdvOrderType.
 */
namespace Pelralix.TradeTiger.OrderServices
{
    public enum UIElementOrder
    {
        /// <summary>
        /// The explicit numbers keep each value fixed if members are reordered, and None at 0 is
        /// the enum's default.
        /// </summary>
        None = 0,
        BuySell = 1,
        Exchange = 2,
        CustomerID = 3,
        Quantity = 4,
        DisQuantity = 5,
        ScripName = 6,
        OrderPrice = 7,
        TriggerPrice = 8,
        ProductType = 9,
        Validity = 10,
        GTDDate = 11,
        BookProfit = 12,
        StopLoss = 13,
        LimitLoss = 14,
        TargetPrice = 15,
        TrailingPrice = 16,
        ChildTrailingStartPrice = 17,
        Clear = 18,
        AdvOrderType = 19,
        ScripCode = 20
    }
}
