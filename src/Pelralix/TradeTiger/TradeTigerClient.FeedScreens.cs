using Pelralix.TradeTiger.AdvancedMarketSummary;

namespace Pelralix.TradeTiger
{
    public partial class TradeTigerClient
    {
        /// <summary>
        /// The advanced market summary window (InitializeAdvanceMarketSummary creates it); the feed's market summary
        /// and advances/declines handlers fill it while it is set.
        /// </summary>
        internal AdvanceMarketSummary AdvanceMarketSummaryView;
    }
}
