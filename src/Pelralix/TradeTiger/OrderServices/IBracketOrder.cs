/*
 * Adds bracket order members to a partial interface: price bounds, the child leg's stop-loss
 * price, executed price, type and side, a target price, and track status.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial interface IBracketOrder
    {
        /// <summary>
        /// Both bounds are nullable, so either may be unset.
        /// </summary>
        decimal? LowerPrice { get; set; }
        decimal? UpperPrice { get; set; }
        decimal ChildSLPrice { get; set; }
        decimal ChildExecutedPrice { get; set; }
        OrderType ChildOrderType { get; set; }
        BuySellType ChildBuySell { get; set; }
        OrderTradeType GetChildOrderTradeType();
        OrderTrackStatus OrdTrackStatus { get; set; }
        decimal TargetPrice { get; set; }
    }
}
