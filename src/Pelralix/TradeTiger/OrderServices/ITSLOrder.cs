/*
 * Adds trailing stop-loss members to a partial interface: the strategy, trailing and target
 * prices, and a displayed trailing start price.
 */
#region using directives
using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public partial interface ITSLOrder
    {
        TSLStatergy TSLStatergy { get; set; }
        decimal TrailingPrice { get; set; }
        decimal TargetPrice { get; set; }
        decimal DisplayTrailingStartPrice { get; set; }
    }
}
