using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Helpers of the chart's activity records (only the member mnuGraph_SaveTemplate_Click calls).
    /// </summary>
    internal static class GeneralHelper
    {
        /// <summary>The exchange of the chart's scrip, as mnuGraph_SaveChart_Click records it (GraphKey.Exchange).</summary>
        public static string GetExchangeSegment(GraphKey key)
        {
            return key.Exchange;
        }
    }
}
