namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// A bracket order whose stop loss trails: the order, its bracket legs and its trailing values in one contract.
    /// </summary>
    public interface IBracketTSLOrder : IOrder, IBracketOrder, ITSLOrder
    {
        /// <summary>
        /// The target both the bracket legs and the trailing values name: one figure.
        /// </summary>
        new decimal TargetPrice { get; set; }
    }
}
