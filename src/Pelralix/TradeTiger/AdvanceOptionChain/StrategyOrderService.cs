using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// The legs of a standard strategy of the chain as orders: a buy takes the strategy's long legs
    /// (LongOrder), a sell its short legs (ShortOrder), as each strategy class builds them.
    /// </summary>
    public static class StrategyOrderService
    {
        public static List<OrderInfo> ExecuteStgyStandardDualBuyOrder(IStrategy strategy, int priceTypeFlag, bool isCurrency)
        {
            return Legs(strategy, "LongOrder");
        }

        public static List<OrderInfo> ExecuteStgyStandardDualSellOrder(IStrategy strategy, int priceTypeFlag, bool isCurrency)
        {
            return Legs(strategy, "ShortOrder");
        }

        // Every strategy class holds its legs in public LongOrder/ShortOrder fields, which IStrategy does not name.
        private static List<OrderInfo> Legs(IStrategy strategy, string field)
        {
            var legs = strategy == null ? null : strategy.GetType().GetField(field)?.GetValue(strategy) as List<OrderInfo>;
            return legs ?? new List<OrderInfo>();
        }
    }
}
