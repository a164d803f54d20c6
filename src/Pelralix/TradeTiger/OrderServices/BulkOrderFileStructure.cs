/*
 * Names the sixteen fields of a bulk order record, from exchange and scrip through price,
 * quantity, side, product, customer and validity to child bracket settings.
 */
#region using directives
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Values are implicit, so Exchange is 0 and ChildTrailStart is 15, and moving a member
    /// renumbers those after it.
    /// </summary>
    public enum BulkOrderFileStructure
    {
        Exchange,
        ScripCode,
        OrderPrice,
        TriggerPrice,
        OrderQty,
        DisclosedQty,
        BuySell,
        ProductType,
        CustomerID,
        OrderValidity,
        GTDDate,
        ChildStopLoss,
        ChildBookProfit,
        ChildLimitLoss,
        IsChildTrailEnabled,
        ChildTrailStart
    }
}
