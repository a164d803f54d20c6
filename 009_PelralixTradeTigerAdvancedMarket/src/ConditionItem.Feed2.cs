namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class ConditionItem
    {
        /// <summary>
        /// The sub-condition number of the item, matched against a request's SubConditionID when that is not zero.
        /// </summary>
        public int SubID { get; set; }
    }
}
