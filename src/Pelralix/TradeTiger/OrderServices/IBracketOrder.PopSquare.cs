namespace Pelralix.TradeTiger.OrderServices
{
    public partial interface IBracketOrder
    {
        /// <summary>The bracket's trailing points (SqOffAtMarket clears them for a partly executed bracket Buy).</summary>
        decimal TrailingPoints { get; set; }
    }
}
